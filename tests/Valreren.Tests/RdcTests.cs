using System.Collections.Generic;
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
    }
}
