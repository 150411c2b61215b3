using System.Collections.Generic;
using System.Linq;
using ContainerPlanModel;
using ContainerPlanModel.Generator;
using Valreren.Business.Slaves;
using Valreren.Domain.DataInterChange.RDCserver;
using Valreren.Framework.Business.Interfaces;
using Valreren.Domain.DataInterChange.RDCcommon;
using Xunit;
using FileFormatVersions = Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary.FileFormatVersions;
using WalkRouteTypes = Valreren.Domain.DataInterChange.RDCcommon.RDCwalkRoute.DefaultWalkRouteTypes;

namespace Valreren.Tests
{
    public class RdcTests
    {
        static ContainerPlan Plan(ContainerPlanType type)
        {
            var positions = new List<PositionAndSize>();
            foreach (string bay in new[] { "002", "006" })
                foreach (string row in new[] { "01", "02" })
                    positions.Add(new PositionAndSize { Position = bay + row + "82", Size = SizeInFeet.Feet40 });
            ContainerPlan plan = Generator.GenerateContainerPlan(positions, PositionFormat.BBBRRTT, false);
            plan.PlanType = type;
            return plan;
        }

        static bool Build(ContainerPlan plan, WalkRouteTypes type, out RDCwalkRoute route)
        {
            bool success = false;
            route = new RDCwalkRoute(plan, null, type, null, ref success);
            return success;
        }

        [Fact]
        public void MonitorsWalkRouteKindsBuildTheRouteTheirPlanAllows()
        {
            // A terminal or stack plan gets the plan-order route; the bay walk needs a ship plan.
            ContainerPlan terminal = Plan(ContainerPlanType.Terminal);
            foreach (WalkRouteTypes type in new[] { WalkRouteTypes.Relative, WalkRouteTypes.ByRowInStack })
            {
                Assert.True(Build(terminal, type, out RDCwalkRoute route));
                Assert.Equal(4, route.SortedLocations.Count);
            }
            Assert.False(Build(terminal, WalkRouteTypes.Absolute, out _));

            ContainerPlan ship = Plan(ContainerPlanType.Ship);
            foreach (WalkRouteTypes type in new[] { WalkRouteTypes.Absolute, WalkRouteTypes.HappyFlow, WalkRouteTypes.automationWalkroute })
            {
                Assert.True(Build(ship, type, out RDCwalkRoute route));
                Assert.Equal(4, route.SortedLocations.Count);
            }
        }

        /// <summary>The "no-modem containers" selection takes a container whose controller type is reported unknown.</summary>
        [Fact]
        public void NoModemSelectionTakesAContainerOfUnknownControllerType()
        {
            var container = new ReeferContainer("UNKN0000001");
            container.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerType, ReeferControllerType.Unknown, UpdateSource.Powerline);
            var server = new RDCServer(() => new List<IReeferContainer> { container }, null, c => "", null, null, null, null, null, null);
            RDCdataFileGeneric file;
            Assert.Equal(RDCenums.RDCdataFilePreparationResult.FileOK, server.RequestPreparedRDCdataFile(RDCenums.RDCfileTypes.RDCmkI_II, FileFormatVersions.Undefined,
                new RDCcontainerSelection(RDCenums.RDCcontainerSelectionFilters.NoModemContainersOnly, false, false), "RdcTests", null,
                RDCenums.RDCwalkRouteTypes.AlphabeticalByID, out file, "", false));
            Assert.Contains("UNKN0000001;;", file.GetRawFileContent());
        }

        /// <summary>
        /// A selector record stored by version 6.00 whose last walk route was null or had no
        /// locations, or whose ID list was empty, keeps the settings that follow them when converted.
        /// </summary>
        [Fact]
        public void OldSelectorRecordWithoutRouteOrIDsKeepsItsLaterSettings()
        {
            const string arrays = "xmlns:d3p1=\"http://schemas.microsoft.com/2003/10/Serialization/Arrays\"";
            string[] emptyRoute = { "<LastSelectedWalkRoute>", "<IsShipVersion>false</IsShipVersion>", "<NotFoundIndex>1</NotFoundIndex>",
                "<SortedLocations " + arrays + " />", "<UniqueID>9b2f1c3e-0000-4000-8000-000000000001</UniqueID>", "</LastSelectedWalkRoute>" };
            string[] oneLocation = (string[])emptyRoute.Clone();
            oneLocation[3] = "<SortedLocations " + arrays + ">\r\n<d3p1:KeyValueOfstringint>\r\n<d3p1:Key>0120182</d3p1:Key>\r\n<d3p1:Value>1</d3p1:Value>\r\n</d3p1:KeyValueOfstringint>\r\n</SortedLocations>";
            foreach (string[] route in new[] { new[] { "<LastSelectedWalkRoute i:nil=\"true\" />" }, emptyRoute, oneLocation })
            {
                // Stored as the serializer writes it: one element a line.
                string old = string.Join("\r\n  ", new[] { "<RDCselectorRecord xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\">",
                    "<ExcludeIfGhost>true</ExcludeIfGhost>", "<ExcludeIfNoLocationInLoadData>false</ExcludeIfNoLocationInLoadData>" }
                    .Concat(route).Concat(new[] { "<LastSelectedWalkRouteIsValid>false</LastSelectedWalkRouteIsValid>",
                    "<ListOfIDs>", "<IsNew>false</IsNew>", "<LastUpdateTime>2026-12-01T08:00:00Z</LastUpdateTime>", "<ListOfIDs " + arrays + " />", "</ListOfIDs>",
                    "<SelectedContSumm>Bay 12</SelectedContSumm>", "<SelectionFilter>ContainersWithAlarmsOnly</SelectionFilter>",
                    "<SelectionType>ContSummDecides</SelectionType>", "<WalkRouteFilePath>route.txt</WalkRouteFilePath>",
                    "<WalkRouteType>DefinedByFile</WalkRouteType>", "</RDCselectorRecord>" }));
                byte[] converted = null;
                Assert.True(RDCversionConversionCommon.ConvertRDCselectorRecordFrom600to620(System.Text.Encoding.UTF8.GetBytes(old), ref converted));

                RDCselectorRecord record = RDCselectorRecord.Load(converted);
                Assert.Equal(RDCenums.RDCcontainerSelectionTypes.ContSummDecides, record.SelectionType);
                Assert.Equal(RDCenums.RDCcontainerSelectionFilters.ContainersWithAlarmsOnly, record.SelectionFilter);
                Assert.Equal("Bay 12", record.SelectedContSumm);
                Assert.Equal(RDCenums.RDCwalkRouteTypes.DefinedByFile, record.WalkRouteType);
                Assert.Equal("route.txt", record.WalkRouteFilePath);
            }
        }
    }
}
