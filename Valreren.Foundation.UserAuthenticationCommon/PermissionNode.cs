/*
 * Models a tree of permissions in which group nodes hold sub-nodes and action nodes stand for one
 * RcUserActionIDs value, every node carrying a Checked flag. Display names come from the
 * registered action title or from the unique name split where the case changes. Trees are built
 * with the constructors and AddSubnode and searched depth-first by unique name. They are compared
 * structurally with Equals and queried with IsAnyActionChecked and IsAllActionsChecked, and
 * VerifyPermissionNode carries check states from an older tree into a newer one.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Valreren.Domain.TechnicalServices.RcEventLog;

namespace Valreren.Foundation.UserAuthenticationCommon
{
    [Serializable]
    public class PermissionNode
    {
        #region Members
        private string m_DisplayName;
        private readonly string m_UniqueName;
        private readonly bool m_ActionNode;
        private readonly RcUserActionIDs m_RcUserActionID;
        /// <summary>
        /// Stays null until AddSubnode runs or when copied from a node without sub-nodes; the tree
        /// walks treat null and empty alike, but Equals does not.
        /// </summary>
        private List<PermissionNode> m_SubNodes;
        #endregion

        #region Properties
        /// <summary>
        /// Not copied by the copy constructor and ignored by Equals.
        /// </summary>
        public bool Checked { get; set; }
        public string DisplayName { get { return m_DisplayName; } }
        public string UniqueName { get { return m_UniqueName; } }
        public bool IsActionNode { get { return m_ActionNode; } }
        public RcUserActionIDs ActionID { get { return m_RcUserActionID; } }
        public List<PermissionNode> SubNodes { get { return m_SubNodes; } }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a group node with ActionID Undefined and a display name derived from the name.
        /// </summary>
        public PermissionNode(string name)
        {
            m_UniqueName = name;
            m_DisplayName = GetPermissionDisplayName(name);
            m_ActionNode = false;
            m_RcUserActionID = RcUserActionIDs.Undefined;
            Checked = false;
        }

        public PermissionNode(string name, bool initChecked)
        {
            m_UniqueName = name;
            m_DisplayName = GetPermissionDisplayName(name);
            m_ActionNode = false;
            m_RcUserActionID = RcUserActionIDs.Undefined;
            Checked = initChecked;
        }

        /// <summary>
        /// A defined actionId makes an action node titled by the registered action; if
        /// RcUserActions has no such action, the node falls back to a group node with a
        /// name-derived title, yet ActionID still keeps the given ID.
        /// </summary>
        public PermissionNode(string name, RcUserActionIDs actionId)
        {
            m_UniqueName = name;
            m_ActionNode = (actionId != RcUserActionIDs.Undefined);
            if (m_ActionNode)
            {
                RcUserAction userAction = RcUserActions.TheInstance.GetUserActionByID(actionId);
                if (userAction == null)
                {
                    m_ActionNode = false;
                    m_DisplayName = GetPermissionDisplayName(name);
                }
                else
                {
                    m_DisplayName = userAction.ActionTitle;
                }
            }
            else
            {
                m_DisplayName = GetPermissionDisplayName(name);
            }
            m_RcUserActionID = actionId;
            Checked = false;
        }

        /// <summary>
        /// Same as the two-argument action constructor, with an initial Checked state.
        /// </summary>
        public PermissionNode(string name, RcUserActionIDs actionId, bool initChecked)
        {
            m_UniqueName = name;
            m_ActionNode = (actionId != RcUserActionIDs.Undefined);
            if (m_ActionNode)
            {
                RcUserAction userAction = RcUserActions.TheInstance.GetUserActionByID(actionId);
                if (userAction == null)
                {
                    m_ActionNode = false;
                    m_DisplayName = GetPermissionDisplayName(name);
                }
                else
                {
                    m_DisplayName = userAction.ActionTitle;
                }
            }
            else
            {
                m_DisplayName = GetPermissionDisplayName(name);
            }
            m_RcUserActionID = actionId;
            Checked = initChecked;
        }

        /// <summary>
        /// Deep copy: every sub-node is copied recursively, so changes to the copy do not reach the
        /// source; Checked is not copied, so the copy and all its sub-nodes start unchecked.
        /// </summary>
        public PermissionNode(PermissionNode source)
        {
            m_DisplayName = source.DisplayName;
            m_UniqueName = source.UniqueName;
            m_ActionNode = source.IsActionNode;
            m_RcUserActionID = source.ActionID;
            if (source.SubNodes == null)
            {
                m_SubNodes = null;
            }
            else
            {
                m_SubNodes = new List<PermissionNode>();
                foreach (PermissionNode pn in source.SubNodes)
                {
                    m_SubNodes.Add(new PermissionNode(pn));
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Ignores Checked and DisplayName; unique names and action kind must match, and ActionID
        /// counts only for action nodes. Sub-node lists must match by count, with each sub-node
        /// matched by unique name in both directions. This overloads rather than overrides
        /// object.Equals, and a null argument throws.
        /// </summary>
        public bool Equals(PermissionNode compared)
        {
            if (!UniqueName.Equals(compared.UniqueName))
                return false;
            if (!IsActionNode.Equals(compared.IsActionNode))
                return false;
            if (IsActionNode)
                if (!ActionID.Equals(compared.ActionID))
                    return false;

            if ((SubNodes == null) && (compared.SubNodes == null))
                return true;

            if ((SubNodes == null) || (compared.SubNodes == null))
                return false;

            if (!SubNodes.Count.Equals(compared.SubNodes.Count))
                return false;

            foreach (PermissionNode subNode in SubNodes)
            {
                // Searches all of compared's subtree, not only its direct children, so a match may
                // sit deeper.
                PermissionNode comparedSubNode = GetPermissionNode(subNode.UniqueName, compared);
                if (comparedSubNode == null)
                    return false;
                else
                {
                    if (!subNode.Equals(comparedSubNode))
                        return false;
                }
            }
            foreach (PermissionNode comparedSubNode in compared.SubNodes)
            {
                PermissionNode subNode = GetPermissionNode(comparedSubNode.UniqueName, this);
                if (subNode == null)
                    return false;
                else
                {
                    if (!comparedSubNode.Equals(subNode))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Turns underscores into spaces, then inserts a space and lowercases a character wherever
        /// an uppercase one follows a non-uppercase one, so runs of capitals stay together:
        /// UserManagement gives User management, IOState stays IOState. A null name throws.
        /// </summary>
        public static string GetPermissionDisplayName(string name)
        {
            string result = name.Replace("_", " ");
            // An action outside the permission groups has an empty group name, shown as it is.
            if (result.Length == 0)
                return result;
            string newResult = result.Substring(0, 1);
            bool previousIsUpper = IsUppercase(newResult);
            result = result.Substring(1);
            for (;!result.Equals(string.Empty);result = result.Substring(1))
            {
                string part = result.Substring(0, 1);
                bool isUpper = IsUppercase(part);
                if (isUpper && !previousIsUpper)
                    newResult = newResult + " " + part.ToLower();
                else
                    newResult = newResult + part;
                previousIsUpper = isUpper;
            }
            return newResult;
        }

        /// <summary>
        /// True for any non-blank string with no a to z letter, so digits count as uppercase:
        /// Level2Access becomes Level 2Access; whitespace counts as not uppercase.
        /// </summary>
        private static bool IsUppercase(string str)
        {
            if (str.Trim().Equals(string.Empty))
                return false;
            string pattern = @"[a-z]";
            Regex pttrn = new Regex(pattern);
            if (pttrn.IsMatch(str))
                return false;
            return true;
        }

        /// <summary>
        /// Creates the list on first use; always returns true and allows duplicate unique names.
        /// </summary>
        public bool AddSubnode(PermissionNode pn)
        {
            if (m_SubNodes == null)
            {
                m_SubNodes = new List<PermissionNode>();
            }
            m_SubNodes.Add(pn);
            return true;
        }

        /// <summary>
        /// Looks up the name anywhere in this tree, this node included, then checks that node and
        /// all its descendants; false only when no node has that name.
        /// </summary>
        public bool CheckNodeAndSubNodes(string nodesUniqueName)
        {
            PermissionNode node = GetPermissionNode(nodesUniqueName, this);
            if (node == null)
                return false;
            else
                return CheckNodeAndSubNodes(node);
        }

        private bool CheckNodeAndSubNodes(PermissionNode topNode)
        {
            topNode.Checked = true;
            if (topNode.SubNodes != null && topNode.SubNodes.Count > 0)
            {
                foreach (PermissionNode subNode in topNode.SubNodes)
                    CheckNodeAndSubNodes(subNode);
            }
            return true;
        }

        /// <summary>
        /// Any checked node counts, group nodes included, not only action nodes.
        /// </summary>
        public bool IsAnyActionChecked()
        {
            return IsAnyChecked(this);
        }

        private bool IsAnyChecked(PermissionNode p)
        {
            if (p.Checked)
                return true;
            if (p.SubNodes != null && p.SubNodes.Count > 0)
            {
                foreach (PermissionNode subNode in p.SubNodes)
                    if (IsAnyChecked(subNode))
                        return true;
            }
            return false;
        }


        /// <summary>
        /// True only if this node and every descendant are checked; one unchecked group anywhere
        /// makes it false.
        /// </summary>
        public bool IsAllActionsChecked()
        {
            return IsAllChecked(this);
        }

        private bool IsAllChecked(PermissionNode p)
        {
            if (!p.Checked)
                return false;
            if (p.SubNodes != null && p.SubNodes.Count > 0)
            {
                foreach (PermissionNode subNode in p.SubNodes)
                    if (!IsAllChecked(subNode))
                        return false;
            }
            return true;
        }

        /// <summary>
        /// Finds the node in oldNode's tree with this node's unique name. If that node is fully
        /// checked, this node and everything below it are checked; if it is partly checked, each
        /// sub-node repeats the step against it, and nothing here changes when nothing there is
        /// checked or no node matches. Example: old A with x checked and y not, new A with x, y, z:
        /// only x becomes checked.
        /// </summary>
        public void VerifyPermissionNode(PermissionNode oldNode)
        {
            PermissionNode pn = GetPermissionNode(UniqueName, oldNode);
            if (pn != null)
            {
                if (pn.IsAllActionsChecked())
                    CheckNodeAndSubNodes(this);
                else if (pn.IsAnyActionChecked())
                {
                    foreach (PermissionNode newSpn in SubNodes)
                        newSpn.VerifyPermissionNode(pn);
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Pre-order depth-first search from startPN itself; returns the first node with exactly
        /// that unique name, or null.
        /// </summary>
        private PermissionNode GetPermissionNode(string nodesUniqueName, PermissionNode startPN)
        {
            if (startPN.UniqueName == nodesUniqueName)
                return startPN;

            if (startPN.SubNodes == null || startPN.SubNodes.Count == 0)
                return null;

            foreach (PermissionNode subPN in startPN.SubNodes)
            {
                PermissionNode pn = GetPermissionNode(nodesUniqueName, subPN);
                if (pn != null)
                    return pn;
            }
            return null;
        }
        #endregion
    }
}
