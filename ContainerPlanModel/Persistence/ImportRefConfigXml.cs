/*
 * Converts a project configuration XML file into a ContainerPlan. Convert deserializes the file
 * and reads the project name and number from the first item. It reads bay data from the second
 * item, and for each bay data entry it runs three passes in a fixed order: areas, then bayplans,
 * then overviews. Each pass fills lookup tables that the next one reads: areas by id, bayplans and
 * their slices by bayplan id, and the owning area of each slice. These tables and the plan under
 * construction are instance fields, so Convert locks the instance and rebuilds them on every call.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using WpfContainerPlan.Persistence;
using ContainerPlanModel.Generator;

namespace ContainerPlanModel.Persistence
{
    public sealed class ImportRefConfigXml
    {
        #region fields

        /// <summary>
        /// Plan being built by the current Convert call; it is returned at the end.
        /// </summary>
        private ContainerPlan cp;
        /// <summary>
        /// Area by source area id, filled by HandleAreas and read by HandleBayplansPartOne to
        /// attach bayplans. It is not cleared between bay data entries, so an area id repeated in a
        /// later entry makes Add throw ArgumentException.
        /// </summary>
        private Dictionary<String, Area> areaid2Area;
        /// <summary>
        /// Source bayplan by bayplan id, for each bayplan whose area is known;
        /// HandleBaysInBayplanForOverviewItem walks its bays.
        /// </summary>
        private Dictionary<String, ValreRenCfgProjectBayToolBaydataBayplansBayplan> bayplanid2Bayplan;
        /// <summary>
        /// Slice by bayplan id; several bayplans sharing one presentation in the same area map to
        /// the same Slice object.
        /// </summary>
        private Dictionary<String, Slice> bayplanid2Slice;
        /// <summary>
        /// Owning area of each created slice, used to reach that area's PositionFormat when
        /// preparing row and tier names.
        /// </summary>
        private Dictionary<Slice, Area> slice2area;

        #endregion fields

        public ContainerPlan Convert (string fullXmlFilePath)
        {
            // Locking the instance keeps concurrent calls on the same importer from interleaving
            // on the shared fields reset below.
            lock (this)
            {
                cp = new ContainerPlan();

                areaid2Area = new Dictionary<string, Area>();

                bayplanid2Bayplan = new Dictionary<string, ValreRenCfgProjectBayToolBaydataBayplansBayplan>();
                bayplanid2Slice = new Dictionary<string, Slice>();

                slice2area = new Dictionary<Slice, Area>();

                XmlSerializer xs = new XmlSerializer(typeof(ValreRenCfgProject));
                ValreRenCfgProject ProjectData;

                using (FileStream fs = new FileStream(fullXmlFilePath, FileMode.Open, FileAccess.Read))
                {
                    ProjectData = (ValreRenCfgProject)xs.Deserialize(fs);
                }

                // The project control is expected as the first item and the bay tool as the
                // second; if an item has another type, the as-cast yields null and the next member
                // access throws NullReferenceException.
                ValreRenCfgProjectProjectControl controlData = ProjectData.Items[0] as ValreRenCfgProjectProjectControl;
                cp.ProjectInfoName = controlData.projectdata.projectinfoname;
                cp.ProjectInfoNumber = controlData.projectdata.projectinfonumber;

                ValreRenCfgProjectBayTool src_tooldata = ProjectData.Items[1] as ValreRenCfgProjectBayTool;
                foreach (ValreRenCfgProjectBayToolBaydata src_tooldataentry in src_tooldata.baydata)
                {
                    // A projecttype other than these two leaves PlanType as it was, either from
                    // the previous entry or from the plan's initial value.
                    if (src_tooldataentry.projecttype.Equals("eTerminal")) cp.PlanType = ContainerPlanType.Terminal;
                    else if (src_tooldataentry.projecttype.Equals("eShip")) cp.PlanType = ContainerPlanType.Ship;

                    // Only the first terminal format is read. Its numeric and boolean strings go
                    // through Int32.Parse and Boolean.Parse, which throw FormatException on text
                    // such as an empty string. This one PositionFormat object is shared by every
                    // area created for this entry.
                    PositionFormat posFormat = new PositionFormat () {
                        Delimiter1 = src_tooldataentry.terminalformat[0].delimiter1,
                        Delimiter2 = src_tooldataentry.terminalformat[0].delimiter2,
                        Delimiter3 = src_tooldataentry.terminalformat[0].delimiter3,
                        FormatField1 = GetFormatFieldEnum(src_tooldataentry.terminalformat[0].formatfield1),
                        FormatField2 = GetFormatFieldEnum(src_tooldataentry.terminalformat[0].formatfield2),
                        FormatField3 = GetFormatFieldEnum(src_tooldataentry.terminalformat[0].formatfield3),
                        FormatField4 = GetFormatFieldEnum(src_tooldataentry.terminalformat[0].formatfield4),
                        FormatMaxRowLength = Int32.Parse(src_tooldataentry.terminalformat[0].formatmaxrowlength),
                        FormatMaxTierLength = Int32.Parse(src_tooldataentry.terminalformat[0].formatmaxtierlength),
                        FormatZerosInRow = Boolean.Parse(src_tooldataentry.terminalformat[0].formatzerosinrow),
                        FormatZerosInTier = Boolean.Parse(src_tooldataentry.terminalformat[0].formatzerosintier)
                    };

                    // Order matters: bayplans need areaid2Area from HandleAreas, and overviews
                    // need bayplanid2Slice and slice2area from HandleBayplansPartOne.
                    HandleAreas(src_tooldataentry, posFormat);

                    HandleBayplansPartOne(src_tooldataentry);

                    HandleOverviews(src_tooldataentry);
                }
                return cp;
            }
        }

        /// <summary>
        /// Builds one Overview per terminal overview, adds it to the plan, and then fills its
        /// items.
        /// </summary>
        void HandleOverviews(ValreRenCfgProjectBayToolBaydata src_tooldata)
        {
            if (cp.PlanType.Equals(ContainerPlanType.Terminal))
            {
                foreach (ValreRenCfgProjectBayToolBaydataTerminaloverviewsTerminaloverview to in src_tooldata.terminaloverviews)
                {
                    Overview newOverview = new Overview()
                    {
                        Name = to.overviewname
                    };
                    // Resolution has the form WIDTHxHEIGHT, so "1024x768" splits into X = 1024 and
                    // Y = 768; a value without 'x' leaves one part, and resolution[1] throws
                    // IndexOutOfRangeException.
                    String[] resolution = to.resolution.Split('x');
                    newOverview.Size = new XYSize() {X= Int32.Parse(resolution[0]),Y= Int32.Parse(resolution[1])};
                    newOverview.DefaultItemHeight = Int32.Parse(to.defaultitemheight);
                    newOverview.DefaultItemWidth = Int32.Parse(to.defaultitemwidth);

                    cp.Overviews.Add(newOverview);

                    HandleOverviewItems(to, newOverview);
                }
            }
            else if (cp.PlanType.Equals(ContainerPlanType.Ship))
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Each item's angle, position, scale and tab order are parsed from strings, and the item
        /// is then tied to the slice its bayplan produced.
        /// </summary>
        void HandleOverviewItems(ValreRenCfgProjectBayToolBaydataTerminaloverviewsTerminaloverview src_to, Overview target_overview)
        {
            foreach (ValreRenCfgProjectBayToolBaydataTerminaloverviewsTerminaloverviewTerminaloverviewitemsTerminaloverviewitem item in src_to.terminaloverviewitems)
            {
                OverviewItem newOverviewItem = new OverviewItem() { Angle = Int32.Parse(item.angle),
                                             Position = new ScreenPosition() { X = Int32.Parse(item.xposition), Y = Int32.Parse(item.yposition) },
                                             Scale = Int32.Parse(item.scalepercent),
                                             TabOrder = Int32.Parse(item.taborder)
                };
                // The indexer throws KeyNotFoundException when the bayplan id has no slice, as
                // happens for a bayplan with no visible bay or one whose area id was not found.
                Slice slice = bayplanid2Slice[item.bayplanid];
                if (null == slice) throw new Exception("Inconsistent source overviewitem and bayplan");
                newOverviewItem.Slice = slice;

                target_overview.OverviewItems.Add(newOverviewItem);

                // Runs after the item is added, and fills the item's visible row and tier lists in
                // place.
                HandleBaysInBayplanForOverviewItem(item, newOverviewItem, slice);
            }
        }

        /// <summary>
        /// Walks the visible bays of the item's bayplan. The first visible bay alone supplies the
        /// row and tier names and the containers that become locations. Every visible bay records
        /// its customname as the front, middle or after socket slice id, according to its bay type.
        /// At least one visible bay is needed; otherwise sourceBay stays null and HandleLocations
        /// fails on it.
        /// </summary>
        void HandleBaysInBayplanForOverviewItem(ValreRenCfgProjectBayToolBaydataTerminaloverviewsTerminaloverviewTerminaloverviewitemsTerminaloverviewitem src_to_item, OverviewItem target_item, Slice target_slice)
        {
            bool setVisibleRows = false;
            // When true, container row numbers are used as 1-based indices into the described row
            // names instead of being passed through PrepareRow.
            bool mapRowIndexToVisibleRowName = false;
            bool mapTierIndexToVisibleTierName = false;

            ValreRenCfgProjectBayToolBaydataBayplansBayplanBaysBay sourceBay = null;

            foreach (ValreRenCfgProjectBayToolBaydataBayplansBayplanBaysBay src_to_item_bayplan_bay in bayplanid2Bayplan[src_to_item.bayplanid].bays)
            {
                // Visibility is the exact text "True"; "true" or "TRUE" counts as hidden.
                if (!src_to_item_bayplan_bay.visible.Equals("True")) continue;

                Extents targetExtents = target_slice.Extents;

                // Names are taken once, from the first visible bay; later bays only set socket
                // ids.
                if (false == setVisibleRows)
                {
                    //rows on deck
                    if (!String.Empty.Equals(src_to_item_bayplan_bay.baydescriptions[0].rowsondeckdescription))
                    {
                        // A non-empty description lists row names separated by '#', so "A#B#C"
                        // gives A, B and C, which are appended to both the slice extents and the
                        // item.
                        String[] rowsondeckdescription;
                        rowsondeckdescription = src_to_item_bayplan_bay.baydescriptions[0].rowsondeckdescription.Split('#');
                        foreach (String row in rowsondeckdescription)
                        {
                            targetExtents.RowNames.Add(row);
                        }
                        target_item.VisibleRowNames.AddRange(rowsondeckdescription);
                        mapRowIndexToVisibleRowName = true;
                    }
                    else
                    {
                        // Without a description, the names come from the containers' rows through
                        // the area's PositionFormat. A name is skipped only when it equals the
                        // last one added, so only consecutive repeats are dropped.
                        foreach (ValreRenCfgProjectBayToolBaydataBayplansBayplanBaysBayContainersContainer container in src_to_item_bayplan_bay.containers)
                        {
                            String mappedRow = slice2area[target_slice].PositionFormat.PrepareRow(container.row);

                            if (!mappedRow.Equals(targetExtents.RowNames.LastOrDefault()))
                            {
                                targetExtents.RowNames.Add(mappedRow);
                            }

                            if (!mappedRow.Equals(target_item.VisibleRowNames.LastOrDefault()))
                            {
                                target_item.VisibleRowNames.Add(mappedRow);
                            }
                        }
                    }

                    //tiers on deck
                    if (!String.Empty.Equals(src_to_item_bayplan_bay.baydescriptions[0].tiersondeckdescription))
                    {
                        String[] tiersondeckdescription;
                        // Tier descriptions split the same way and switch container tiers to index
                        // mode in HandleLocations.
                        tiersondeckdescription = src_to_item_bayplan_bay.baydescriptions[0].tiersondeckdescription.Split('#');
                        foreach (String tier in tiersondeckdescription)
                        {
                            targetExtents.TierNames.Add(tier);
                        }
                        target_item.VisibleTierNames.AddRange(tiersondeckdescription);
                        mapTierIndexToVisibleTierName = true;
                    }
                    else
                    {
                        // Unlike rows, tier names are checked against the whole list, so a tier
                        // seen anywhere before is not added again.
                        foreach (ValreRenCfgProjectBayToolBaydataBayplansBayplanBaysBayContainersContainer container in src_to_item_bayplan_bay.containers)
                        {
                            String mappedTier = slice2area[target_slice].PositionFormat.PrepareTier(container.tier);

                            if (!targetExtents.TierNames.Contains(mappedTier))
                            {
                                targetExtents.TierNames.Add(mappedTier);
                            }

                            if (!target_item.VisibleTierNames.Contains(mappedTier))
                            {
                                target_item.VisibleTierNames.Add(mappedTier);
                            }
                        }
                    }
                    setVisibleRows = true;
                    sourceBay = src_to_item_bayplan_bay;
                }
                // Runs for every visible bay, including the first one.
                switch (src_to_item_bayplan_bay.baytype)
                {
                    case "e20FootFront":
                        targetExtents.FrontSocketSliceId = src_to_item_bayplan_bay.customname;
                        break;
                    case "e40Foot":
                        targetExtents.MiddelSocketSliceId = src_to_item_bayplan_bay.customname;
                        break;
                    case "e20FootAfter":
                        targetExtents.AfterSocketSliceId = src_to_item_bayplan_bay.customname;
                        break;
                    default:
                        // Any bay type other than the three handled ones stops the import with an
                        // exception.
                        throw new Exception("Unknown baytype: " + src_to_item_bayplan_bay.baytype);
                }
            }
            // Called once per overview item, with only the first visible bay.
            HandleLocations(target_slice, target_item, sourceBay, mapRowIndexToVisibleRowName, mapTierIndexToVisibleTierName);
        }

        /// <summary>
        /// Turns each container of the given bay into a location on the slice, unless a location
        /// with the same row and tier names already exists.
        /// </summary>
        void HandleLocations(Slice target_slice, OverviewItem target_item, ValreRenCfgProjectBayToolBaydataBayplansBayplanBaysBay src_bay, bool mapRowIndexToVisibleRowName, bool mapTierIndexToVisibleTierName)
        {
            foreach (ValreRenCfgProjectBayToolBaydataBayplansBayplanBaysBayContainersContainer container in src_bay.containers)
            {
                if (!src_bay.visible.Equals("True")) continue;

                Area mappedArea = slice2area[target_slice];

                String mappedRow = mappedArea.PositionFormat.PrepareRow(container.row);
                // In index mode, row "2" with visible rows A, B, C picks index 1, which is B; a
                // row outside 1 to the number of names fails the lookup.
                if (mapRowIndexToVisibleRowName) mappedRow = target_item.VisibleRowNames[(Int32.Parse(container.row) - 1)];

                String mappedTier = mappedArea.PositionFormat.PrepareTier(container.tier);
                // Tiers count from the end of the list: with four visible tiers, tier "1" gives
                // index 3, the last name, and tier "4" gives index 0, the first.
                if (mapTierIndexToVisibleTierName) mappedTier = target_item.VisibleTierNames[target_item.VisibleTierNames.Count - (Int32.Parse(container.tier))];


                // Checking first keeps the slice from getting a second location when several
                // containers share a row and tier; otherwise the area is asked to add the
                // location.
                if (null == target_slice.GetLocation(mappedRow, mappedTier))
                {
                    mappedArea.AddConstructedLocationToSlice(target_slice, mappedRow, mappedTier);
                }


            }
        }

        /// <summary>
        /// Registers each bayplan whose areaid is known and builds the slices of its area. Bayplans
        /// with an unknown area id are skipped entirely, so overview items that point to them fail
        /// later.
        /// </summary>
        void HandleBayplansPartOne(ValreRenCfgProjectBayToolBaydata src_tooldata)
        {
            foreach (ValreRenCfgProjectBayToolBaydataBayplansBayplan bayplan in src_tooldata.bayplans)
            {
                if (areaid2Area.ContainsKey(bayplan.areaid))
                {
                    // Add throws ArgumentException on a repeated bayplan id.
                    bayplanid2Bayplan.Add(bayplan.bayplanid, bayplan);

                    Area area = areaid2Area[bayplan.areaid];
                    if (cp.PlanType.Equals(ContainerPlanType.Terminal))
                    {
                        foreach (ValreRenCfgProjectBayToolBaydataBayplansBayplanBaysBay src_bay in bayplan.bays)
                        {
                            ValreRenCfgProjectBayToolBaydataBayplansBayplanBaysBay src_bay2 = src_bay;

                            if (!src_bay2.visible.Equals("True")) continue;

                            String bayplanPresentation = bayplan.bayplanpresentation;

                            // Slices are matched by bayplanpresentation within the area, so
                            // bayplans that share a presentation reuse one slice.
                            Slice existingSlice = null;
                            foreach (Slice slice in area.Slices)
                            {
                                if (bayplanPresentation.Equals(slice.SliceId))
                                {
                                    existingSlice = slice;
                                    // The guard keeps a second visible bay of the same bayplan
                                    // from adding the bayplan id twice.
                                    if (!bayplanid2Slice.ContainsKey(bayplan.bayplanid))
                                    {
                                        bayplanid2Slice.Add(bayplan.bayplanid, existingSlice);
                                    }
                                    break;
                                }
                            }
                            if (null == existingSlice)
                            {
                                // A new slice takes its hold and deck counts from the visible bay
                                // that created it; later bays with the same presentation do not
                                // change them.
                                existingSlice = new Slice() { SliceId = bayplanPresentation };
                                HandleExtentsPartOne(existingSlice, src_bay2);
                                area.Slices.Add(existingSlice);
                                bayplanid2Slice.Add(bayplan.bayplanid, existingSlice);
                                slice2area.Add(existingSlice, area);
                            }
                        }
                    }
                    else if (cp.PlanType.Equals(ContainerPlanType.Ship))
                    {
                        foreach (ValreRenCfgProjectBayToolBaydataBayplansBayplanBaysBay src_bay in bayplan.bays)
                        {
                            ValreRenCfgProjectBayToolBaydataBayplansBayplanBaysBay src_bay2 = src_bay;

                            if (!src_bay2.visible.Equals("True")) continue;

                            Slice newSlice = new Slice();
                            area.Slices.Add(newSlice);
                            throw new NotImplementedException();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates one Area per source area, all sharing posFormat. When the table is still empty
        /// afterwards, a nameless area is registered under the id "-1", so bayplans whose areaid is
        /// "-1" can attach to it.
        /// </summary>
        void HandleAreas(ValreRenCfgProjectBayToolBaydata src_tooldata, PositionFormat posFormat)
        {
            foreach (ValreRenCfgProjectBayToolBaydataAreasArea area in src_tooldata.areas)
            {
                Area newArea = new Area() { AreaName = area.areaname };
                newArea.PositionFormat = posFormat;
                cp.Areas.Add(newArea);
                areaid2Area.Add(area.areaid, newArea);
            }

            if (0 == areaid2Area.Count)
            {
                Area newArea = new Area() { AreaName = String.Empty };
                newArea.PositionFormat = posFormat;
                cp.Areas.Add(newArea);
                areaid2Area.Add("-1", newArea);
            }
        }

        /// <summary>
        /// Maps a source field name to a PositionField: "Stack" becomes Slice, and any other text,
        /// including null, becomes None.
        /// </summary>
        static PositionField GetFormatFieldEnum (String formatField)
        {
            switch (formatField)
            {
                case "Stack":
                    return PositionField.Slice;
                case "Area":
                    return PositionField.Area;
                case "Row":
                    return PositionField.Row;
                case "Tier":
                    return PositionField.Tier;
                default:
                    return PositionField.None;
            }
        }

        /// <summary>
        /// Copies the bay's hold and deck row and tier counts into the slice extents; non-numeric
        /// text throws FormatException.
        /// </summary>
        void HandleExtentsPartOne (Slice stack, ValreRenCfgProjectBayToolBaydataBayplansBayplanBaysBay src_bay)
        {
            Extents extents = stack.Extents;
            extents.RowsInHold = Int32.Parse(src_bay.rowsinhold);
            extents.RowsOnDeck = Int32.Parse(src_bay.rowsondeck);
            extents.TiersInHold = Int32.Parse(src_bay.tiersinhold);
            extents.TiersOnDeck = Int32.Parse(src_bay.tiersondeck);
        }
    }
}
