// Stand-in for the DevExpress WinForms tree list (DevExpress.XtraTreeList): only the members the client's
// user-role editor calls, on a Windows Forms TreeView with check boxes. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        public int VisibleIndex { get; set; } = -1;
        public string Caption { get; set; }
        public string FieldName { get; set; }
    }

    public class TreeListColumnCollection : System.Collections.ObjectModel.Collection<TreeListColumn>
    {
        public TreeListColumn Add() { var c = new TreeListColumn(); Add(c); return c; }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A node of the tree: its check state is kept here, and the tree node shows it (an indeterminate node checked and grey).</summary>
    public class TreeListNode
    {
        CheckState checkState;
        internal readonly TreeNode Node;
        internal TreeListNode(int id, TreeListNode parent, string text) { Id = id; ParentNode = parent; Node = new TreeNode(text) { Tag = this }; }
        public int Id { get; }
        public TreeListNode ParentNode { get; }
        public TreeListNodes Nodes { get; } = new TreeListNodes();
        public bool HasChildren => Nodes.Count > 0;
        public TreeListNode FirstNode => Nodes.FirstNode;
        public int ImageIndex { get => Node.ImageIndex; set { Node.ImageIndex = value; Node.SelectedImageIndex = value; } }
        public bool Expanded { get => Node.IsExpanded; set { if (value) Node.Expand(); else Node.Collapse(); } }
        public bool Checked { get => checkState == CheckState.Checked; set => CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        public CheckState CheckState
        {
            get => checkState;
            set
            {
                checkState = value;
                var tree = Node.TreeView as TreeList;
                if (tree != null) tree.Showing = true;
                try { Node.Checked = value != CheckState.Unchecked; }
                finally { if (tree != null) tree.Showing = false; }
                Node.ForeColor = value == CheckState.Indeterminate ? SystemColors.GrayText : Color.Empty;
            }
        }
        internal void ShowState() => CheckState = checkState;
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        readonly List<TreeListNode> nodes = new List<TreeListNode>();
        internal void Add(TreeListNode node) => nodes.Add(node);
        internal void Clear() => nodes.Clear();
        public int Count => nodes.Count;
        public TreeListNode FirstNode => nodes.FirstOrDefault();
        public IEnumerator<TreeListNode> GetEnumerator() => nodes.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => nodes.GetEnumerator();
    }
}

namespace DevExpress.XtraTreeList
{
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowOnlyInEditor }

    public class CheckNodeEventArgs : EventArgs
    {
        public CheckNodeEventArgs(TreeListNode node, CheckState state) { Node = node; State = state; }
        public TreeListNode Node { get; }
        public CheckState State { get; set; }
        public bool CanCheck { get; set; } = true;
    }
    public delegate void CheckNodeEventHandler(object sender, CheckNodeEventArgs e);

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
    }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class TreeListAppearances { public AppearanceObject Row { get; } = new AppearanceObject(); }
    public class TreeListOptionsBehavior { public bool AllowIndeterminateCheckState { get; set; } public bool Editable { get; set; } = true; public bool KeepSelectedOnClick { get; set; } = true; }
    public class TreeListOptionsSelection { public bool MultiSelect { get; set; } }
    public class TreeListOptionsView
    {
        public bool ShowCheckBoxes { get; set; }
        public bool ShowColumns { get; set; } = true;
        public bool ShowFocusedFrame { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
    }

    /// <summary>A tree of nodes with check boxes; a user's check goes through BeforeCheckNode (which may refuse it) and AfterCheckNode.</summary>
    public class TreeList : TreeView, ISupportInitialize
    {
        readonly Dictionary<int, TreeListNode> byId = new Dictionary<int, TreeListNode>();
        internal bool Showing;
        public TreeList() { Appearance.Row.Changed += (s, e) => Appearance.Row.ApplyTo(this); }
        public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();
        public new TreeListNodes Nodes { get; } = new TreeListNodes();
        public TreeListAppearances Appearance { get; } = new TreeListAppearances();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public ImageList StateImageList { get => ImageList; set => ImageList = value; }
        public event CheckNodeEventHandler BeforeCheckNode;
        public event NodeEventHandler AfterCheckNode;

        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUnboundLoad() => BeginUpdate();
        public void EndUnboundLoad() => EndUpdate();

        /// <summary>Adds a node showing the first value under the node with parentId (-1: a root node).</summary>
        public TreeListNode AppendNode(object[] values, int parentId)
        {
            byId.TryGetValue(parentId, out var parent);
            var node = new TreeListNode(byId.Count, parent, values != null && values.Length > 0 ? Convert.ToString(values[0]) : "");
            byId[node.Id] = node;
            if (parent == null) { Nodes.Add(node); base.Nodes.Add(node.Node); }
            else { parent.Nodes.Add(node); parent.Node.Nodes.Add(node.Node); }
            return node;
        }

        protected override void OnCreateControl() { CheckBoxes = OptionsView.ShowCheckBoxes; base.OnCreateControl(); foreach (var n in byId.Values) n.ShowState(); }

        protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCheck(e);
            if (Showing || e.Action == TreeViewAction.Unknown || !(e.Node.Tag is TreeListNode node)) return;
            var args = new CheckNodeEventArgs(node, Next(node.CheckState));
            BeforeCheckNode?.Invoke(this, args);
            e.Cancel = !args.CanCheck;
        }

        // A click flips a checked or unchecked node; a mixed node stays mixed for AfterCheckNode to settle.
        static CheckState Next(CheckState s) => s == CheckState.Indeterminate ? s : s == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (Showing || e.Action == TreeViewAction.Unknown || !(e.Node.Tag is TreeListNode node)) return;
            node.CheckState = Next(node.CheckState);
            AfterCheckNode?.Invoke(this, new NodeEventArgs(node));
        }
    }
}
