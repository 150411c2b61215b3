/*
 * Turns a flat list of position ids and their container sizes into a container plan with one area
 * of slices and one on-screen overview. GenerateContainerPlan works in three passes. First it
 * checks every id and splits it into bay, row and tier, recording each bay's largest size. Then it
 * groups neighbouring bays into slices with front, middle and after sockets. Last, it fills each
 * slice with every row and tier pair and places its overview item in a grid that wraps to a new
 * line. GenerateDefaultWalkRoute reads a plan built this way, and the TierAboveDeckLimit static
 * shapes both methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace ContainerPlanModel.Generator
{
    /// <summary>
    /// Input record that pairs one position id with the largest container size stored there;
    /// GenerateContainerPlan reads both fields.
    /// </summary>
    public class PositionAndSize
    {
        /// <summary>
        /// Digits only: the bay, then two row digits, then two tier digits. All ids in one call
        /// must share one length between 5 and 9.
        /// </summary>
        public string Position;
        public SizeInFeet Size;
    }

    public class Generator
    {
        // important constants copied from view/wpf
        private const int cellHeight = 13;
        /// <summary>
        /// Cell size in screen units; the overview width, item positions and default item size are
        /// all multiples of these two values.
        /// </summary>
        private const int cellWidth = 13;

        /// <summary>
        /// Adjust so that positions are considered to be ashore as opposed to beeing on ship/deck.
        /// </summary>
        public static int TierAboveDeckLimit = 60;

        /// <summary>
        /// Private, so the class is used only through its static methods.
        /// </summary>
        private Generator()
        {
        }

        /*
     * Assuming areaId = 0.
     * 
     * Assuming only format is in the first release: PositionFormat.BBBRRTT
     * 
     * Assuming unit of length == feet
     * 
     * Assuming unit of bay numbering is "M"
     */

        /// <summary>
        /// Generates Baymodel from a list of Positions.
        /// 
        /// In container terminal operation control we need a model visualizing the stowage of container ashore - a bay model,
        /// while each position has a well defined identifier unique within an area. The position identifier is formated in
        /// differnt ways - number of digits -and the length of the stack can change over time if filled with containers of
        /// different lengths.
        /// 
        /// This method will analyze the structure of the position identifiers in order to construct a
        /// bay model aka. an instance of Baymodel.
        /// 
        ///  </summary>
        public static ContainerPlan GenerateContainerPlan(IList<PositionAndSize> allPositions, PositionFormat format,
            bool alwaysIncludeOdd20FeetBaysForEvenBay)
        {
            // Checked first because the split below assumes the last four characters are row and
            // tier.
            if (!format.Equals(PositionFormat.BBBRRTT))
            {
                throw new Exception("Currently only the PositionFormat.BBBRRTT is supported.");
            }

            // These asserts run only in debug builds and check that a new Extents starts with
            // empty socket ids; the slice pass leaves a socket unset when its neighbour bay is
            // absent.
            var rootZeroExtent = new Extents();
            Debug.Assert(String.IsNullOrEmpty(rootZeroExtent.FrontSocketSliceId));
            Debug.Assert(String.IsNullOrEmpty(rootZeroExtent.MiddelSocketSliceId));
            Debug.Assert(String.IsNullOrEmpty(rootZeroExtent.AfterSocketSliceId));

            // bayMaxLengths and bays always hold the same bay keys, so bayMaxLengths can be
            // indexed by any member of bays. Equal-length digit keys sort numerically, and the
            // slice pass relies on that order.
            var bayMaxLengths = new SortedList<string, SizeInFeet>();
            var bays = new HashSet<string>();
            var rows = new HashSet<string>();
            var tiers = new HashSet<string>();

            // Set by the first id; every later id must match it.
            int? positionIdLength = null;
            foreach (var addPos in allPositions)
            {
                var pos = addPos.Position;

                if (pos.Length < 5 || pos.Length > 9)
                {
                    throw new Exception(
                        "Unable to handle position id length=" + pos.Length +
                        ", the position id length must be in this range [5;9]. Position id chars: " + pos);
                }

                if (!positionIdLength.HasValue)
                {
                    positionIdLength = pos.Length;
                }
                else
                {
                    if (pos.Length != positionIdLength.Value)
                    {
                        throw new Exception("Every position id must have the same length, excepted length=" +
                                            positionIdLength +
                                            " but position " + pos + " has length=" + pos.Length);
                    }
                }

                // Example: "0120304" gives tier "04", row "03" and bay "012"; the bay is whatever
                // precedes the last four characters.
                var tierAsString = pos.Substring(pos.Length - 2, 2);
                var rowAsString = pos.Substring(pos.Length - 4, 2);
                var bayAsString = pos.Substring(0, pos.Length - 4);

                tiers.Add(tierAsString);
                rows.Add(rowAsString);
                bays.Add(bayAsString);

                // The stored size is replaced only when the new size compares greater, so each bay
                // ends with its maximum.
                if (bayMaxLengths.ContainsKey(bayAsString))
                {
                    var oldMaxSize = bayMaxLengths[bayAsString];
                    if (oldMaxSize < addPos.Size)
                    {
                        bayMaxLengths.Remove(bayAsString);
                        bayMaxLengths[bayAsString] = addPos.Size;
                    }
                }
                else
                {
                    bayMaxLengths.Add(bayAsString, addPos.Size);
                }
            }

            // On empty input, .Value throws here. For 7-character ids the bay has 3 digits and the
            // limit is 10^3 - 2 = 998. int.Parse throws on a bay that is not numeric.
            var maxBayNumer = (Math.Pow(10, positionIdLength.Value - 4)) - 2;
            if (int.Parse(bays.Min()) < 1 ||
                int.Parse(bays.Max()) > maxBayNumer)
            {
                throw new Exception("Only bay numbers in this range are supported: [1;" + maxBayNumer + "]");
            }

            // Walks bays in ascending order and turns each into at most one slice. A pair of
            // 20-foot odd bays is joined, with the even bay between them, into one three-socket
            // slice.
            var slicesOrdered = new List<Slice>();
            foreach (var x in bayMaxLengths)
            {
                var bay = x.Key;
                var size = x.Value;
                var bayNo = int.Parse(x.Key);

                var bayinfo = new Slice {SliceId = bay, SlicePrefix = ""};

                // Only the most recently added slice is checked. Example: with 001 at 20 ft and
                // 002 and 003 at 40 ft, 001 adds nothing, 002 becomes 001/002/003, and 003 is then
                // skipped as that slice's after socket.
                var extentRef = slicesOrdered.LastOrDefault();
                if (null == extentRef)
                {
                    extentRef = new Slice {SliceId = ""};
                }
                else
                {
                    if (bay.Equals(extentRef.Extents.FrontSocketSliceId) ||
                        bay.Equals(extentRef.Extents.MiddelSocketSliceId) ||
                        bay.Equals(extentRef.Extents.AfterSocketSliceId))
                    {
                        //This slice has already been used in the front- or middle- or after-relation of the overview, first inn - first serv
                        continue;
                    }
                }
                // The flag is true when bayNo is even (002 gives true), so the first branch below
                // handles odd bay numbers and the else branch handles even ones. Neighbour ids are
                // zero-padded to the bay width: bay 007 gives 006, 008, 009 and 010.
                var isOddBayNumber = bayNo % 2 == 0;
                var bayBefore = (bayNo - 1).ToString().PadLeft(bay.Length, '0');
                var bayAfter = (bayNo + 1).ToString().PadLeft(bay.Length, '0');
                var bayAfterAfter = (bayNo + 2).ToString().PadLeft(bay.Length, '0');
                var bayAfterAfterAfter = (bayNo + 3).ToString().PadLeft(bay.Length, '0');
                // An odd bay whose maximum is neither 20 nor 40 feet adds no slice at all.
                if (!isOddBayNumber)
                {
                    // An odd bay holding 40-foot containers becomes a slice of its own with only
                    // the middle socket set.
                    if (size.Equals(SizeInFeet.Feet40))
                    {
                        bayinfo.SliceId = bay;
                        bayinfo.Extents.MiddelSocketSliceId = bay;
                        slicesOrdered.Add(bayinfo);
                    }
                    else if (size.Equals(SizeInFeet.Feet20))
                    {
                        // Example: 001 and 003 both at most 20 ft with no 004 give slice 002 with
                        // sockets 001/002/003, even if 002 has no positions. When 004 exists, the
                        // pair is not joined.
                        if (bays.Contains(bayAfterAfter) &&
                            !bays.Contains(bayAfterAfterAfter) &&
                            SizeInFeet.Feet20.Equals(bayMaxLengths[bayAfterAfter])
                            )
                        {
                            bayinfo.SliceId = bayAfter;
                            bayinfo.Extents.FrontSocketSliceId = bay;
                            bayinfo.Extents.MiddelSocketSliceId = bayAfter;
                            bayinfo.Extents.AfterSocketSliceId = bayAfterAfter;
                            slicesOrdered.Add(bayinfo);
                        }
                        else if (!bays.Contains(bayAfter))
                        {
                            bayinfo.SliceId = bay;
                            bayinfo.Extents.FrontSocketSliceId = bay;
                            slicesOrdered.Add(bayinfo);
                        }
                        else
                        {
                            // Don't register odd bay as bayinfo because the maximum length of the joint two 20 fot stacks exceeds 40 feet
                        }
                    }
                }
                else
                {
                    // Even bays may only have a 40-foot maximum; 20 feet throws here and any other
                    // size throws below. An even bay already absorbed into the last slice is
                    // skipped before reaching this check.
                    if (isOddBayNumber && size.Equals(SizeInFeet.Feet20))
                    {
                        throw new Exception(
                            "Unable to handle even bay number(s) with maxium container size of 20 feet. Bay: " + bay);
                    }

                    if (isOddBayNumber && size.Equals(SizeInFeet.Feet40))
                    {
                        // Without the flag, a neighbour socket is set only when that bay has
                        // positions. With it, both are always set, so bay 004 gets 003/004/005
                        // whether or not 003 and 005 exist.
                        if (!alwaysIncludeOdd20FeetBaysForEvenBay)
                        {
                            bayinfo.SliceId = bay;
                            if (bays.Contains(bayBefore)) bayinfo.Extents.FrontSocketSliceId = bayBefore;
                            bayinfo.Extents.MiddelSocketSliceId = bay;
                            if (bays.Contains(bayAfter)) bayinfo.Extents.AfterSocketSliceId = bayAfter;
                            slicesOrdered.Add(bayinfo);
                        }
                        else
                        {
                            bayinfo.SliceId = bay;
                            bayinfo.Extents.FrontSocketSliceId = bayBefore;
                            bayinfo.Extents.MiddelSocketSliceId = bay;
                            bayinfo.Extents.AfterSocketSliceId = bayAfter;
                            slicesOrdered.Add(bayinfo);
                        }
                    }
                    else
                        throw new Exception("Unhandled bay and max size configuration, for bay: " + bay);
                }
            }

            // The plan gets a single area whose name is the empty string and a single overview;
            // PlanType is set to Ship at the end.
            var containerPlan = new ContainerPlan();

            var baymodel = new Area {AreaName = string.Empty, PositionFormat = format};
            containerPlan.Areas.Add(baymodel);

            var overView = new Overview {Name = "Container Plan", DefaultItemHeight = cellHeight, DefaultItemWidth = cellWidth};
            containerPlan.Overviews.Add(overView);
            // Example: 10 distinct rows give a width of 26 + 12 * 13 = 182. The height is fixed at
            // 9999, so only the width drives the line wrapping below.
            overView.Size = new XYSize {X = 26 + (rows.Count + 2)*cellWidth, Y = 9999};
            WriteLine(" overView.Size X:" + overView.Size.X + " Y:" + overView.Size.Y);

            var tierNames = new List<string>();
            // Two-digit tier strings sort numerically, highest tier first.
            tierNames.AddRange(tiers.OrderByDescending(t => t));

            var rowNames = new List<string>();
            // Even rows come in descending order, then odd rows in ascending order: rows 01 to 06
            // give 06, 04, 02, 01, 03, 05. "00" counts as even.
            rowNames.AddRange(rows.Where(r => int.Parse(r)%2 == 0).OrderByDescending(r => r));
            rowNames.AddRange(rows.Where(r => int.Parse(r)%2 == 1).OrderBy(r => r));
            // Tiers at or above TierAboveDeckLimit count as on deck and the rest as in hold, so
            // changing the static before the call changes this split.
            int tiersOnDeck = tiers.Count(r => int.Parse(r) >= TierAboveDeckLimit);
            int tiersInHold = tiers.Count(r => int.Parse(r) < TierAboveDeckLimit);

            var tabOrder = 1;
            OverviewItem previousOverviewItem = null;

            foreach (var bayDefinition in slicesOrdered)
            {
                var slice = bayDefinition;

                var extent = slice.Extents;
                // Every slice gets the same full row and tier lists, whatever its bays actually
                // hold; rows in hold are set equal to rows on deck.
                foreach (var r in rowNames)
                {
                    extent.RowNames.Add(r);
                }

                foreach (var t in tierNames)
                {
                    extent.TierNames.Add(t);
                }

                extent.RowsOnDeck = rows.Count;
                extent.RowsInHold = extent.RowsOnDeck;
                extent.TiersOnDeck = tiersOnDeck;
                extent.TiersInHold = tiersInHold;

                baymodel.Slices.Add(slice);
                // Adds one constructed location per row and tier pair; for example, 6 rows and 8
                // tiers give 48 locations per slice.
                foreach (var r in rowNames)
                {
                    var rowAsString = r;
                    foreach (var t in tierNames)
                    {
                        var tierAsString = t;
                        baymodel.AddConstructedLocationToSlice(slice, rowAsString, tierAsString);
                    }
                }

                // Tab order follows slice order starting at 1, and the visible lists are copies of
                // the extent's lists.
                var overViewItem = new OverviewItem
                                                          {
                                                              Slice = slice,
                                                              TabOrder = tabOrder++,
                                                              VisibleRowNames = extent.RowNames.ToList(),
                                                              VisibleTierNames = extent.TierNames.ToList(),
                    Scale = 100,
                    Angle = 0
                                                          };
                overView.OverviewItems.Add(overViewItem);

                var maxItemSize = extent.GetMaxSize();

                var itemPosition = new ScreenPosition();
                if (null == previousOverviewItem)
                {
                    itemPosition.X = cellWidth;
                    itemPosition.Y = cellHeight;
                }
                else
                {
                    // Steps right by the current item's size in cells plus a gap. Example with
                    // width 182 and maxItemSize.X = 6: the second item lands at 13 + 13 * 8 = 117.
                    // Its edge test gives 117 + 13 * 7 = 208, which exceeds 182, so it wraps to X
                    // = 13 on a line lowered by 13 * (2 + maxItemSize.Y).
                    itemPosition.X = previousOverviewItem.Position.X + (cellWidth*(2 + maxItemSize.X));
                    itemPosition.Y = previousOverviewItem.Position.Y;

                    var nextItpemAddedPosition = itemPosition.X + (cellWidth*(1 + maxItemSize.X));
                    if (nextItpemAddedPosition > overView.Size.X)
                    {
                        itemPosition.X = cellWidth;
                        itemPosition.Y = previousOverviewItem.Position.Y + (cellHeight*(2 + maxItemSize.Y));
                    }
                }
                overViewItem.Position = itemPosition;

                WriteLine(extent.FrontSocketSliceId + "/" + extent.MiddelSocketSliceId + "/" + extent.AfterSocketSliceId +
                          "\t\t ScreenPosition X:" + overViewItem.Position.X + " Y:" + overViewItem.Position.Y);
                previousOverviewItem = overViewItem;
            }

            containerPlan.PlanType = ContainerPlanType.Ship;
            return containerPlan;
        }

        /// <summary>
        /// Console output appears only while a debugger is attached; it traces the overview size
        /// and each item's position.
        /// </summary>
        private static void WriteLine(string msg)
        {
            if (Debugger.IsAttached)
            {
                Console.WriteLine(msg);
            }
        }

        /// <summary>
        /// Requires a plan with at least one overview holding at least one item, and at least one
        /// area, since each is indexed at 0.
        /// </summary>
        public static IList<string> GenerateDefaultWalkRoute(ContainerPlan bayPlan)
        {

            //
            // Query for all (possible) stack locations in the default bay configuration, may not reflect actual bay configuration at visit
            //


            // default walk route - upper deck from to starboard and port, lower deck from starboard to port  
            IList<string> defaultWalkRoute = null;


            OverviewItem defaultOverView = bayPlan.Overviews[0].OverviewItems[0];
            var tiersOnDeck = from x in defaultOverView.VisibleTierNames
                              where int.Parse(x) >= TierAboveDeckLimit
                              orderby x
                              select x;
            var tiersInHold = from x in defaultOverView.VisibleTierNames
                              where int.Parse(x) < TierAboveDeckLimit
                              orderby x descending
                              select x;
            var rowsOnDeck = (from x in defaultOverView.VisibleRowNames
                              where int.Parse(x) % 2 == 0
                              orderby x descending
                              select x).Concat(from x in defaultOverView.VisibleRowNames
                                               where int.Parse(x) % 2 == 1
                                               orderby x
                                               select x);

            // Flattens slices, then their locations, then each location's sockets into one list of
            // FullName values, in the order those collections yield them.
            defaultWalkRoute = bayPlan.Areas[0].Slices.SelectMany(bay => bay.Locations.SelectMany(cell => cell.GetAllSockets().Select(pos => pos.FullName))).ToList();

            return defaultWalkRoute ?? (defaultWalkRoute = defaultWalkRoute);
        }
    }
}
