using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ContainerPlanModel;
using ContainerPlanModel.Generator;
using ContainerPlanModel.Persistence;
using Xunit;

namespace Valreren.Tests
{
    public class ContainerPlanTests
    {
        static List<PositionAndSize> Positions(params string[] baysAndSizes)
        {
            var positions = new List<PositionAndSize>();
            foreach (string bayAndSize in baysAndSizes)
            {
                string[] parts = bayAndSize.Split(':');
                foreach (string row in new[] { "01", "02" })
                    foreach (string tier in new[] { "82", "84" })
                        positions.Add(new PositionAndSize { Position = parts[0] + row + tier, Size = parts[1] == "20" ? SizeInFeet.Feet20 : SizeInFeet.Feet40 });
            }
            return positions;
        }

        [Fact]
        public void GeneratedPlanJoinsTwentyFootBaysAndSurvivesSaveAndLoad()
        {
            ContainerPlan plan = Generator.GenerateContainerPlan(Positions("001:20", "003:20", "006:40"), PositionFormat.BBBRRTT, false);

            Slice joined = plan.Areas[0].Slices[0];
            Assert.Equal(new[] { "002", "006" }, plan.Areas[0].Slices.Select(s => s.SliceId));
            Assert.Equal(4, joined.Locations.Count);
            Location location = joined.GetLocation("02", "84");
            Assert.Equal(new[] { "0020284", "0010284", "0030284" }, location.LocationIDs);
            Assert.Equal(16, Generator.GenerateDefaultWalkRoute(plan).Count);

            string file = Path.Combine(ProgramRunner.NewTempFolder(), "ContainerPlan.xml");
            PersistenceManager.Save(plan, file);
            ContainerPlan loaded = PersistenceManager.Load(file);

            Assert.Equal(PositionFormat.BBBRRTT, loaded.Areas[0].PositionFormat);
            Assert.Same(loaded.Areas[0].Slices[1], loaded.Overviews[0].OverviewItems[1].Slice);
            Assert.Equal(plan.AllLocations_40feet.Keys, loaded.AllLocations_40feet.Keys);
            Extents extents = loaded.Areas[0].Slices[0].Extents;
            Assert.Equal(new[] { "001", "002", "003" }, new[] { extents.FrontSocketSliceId, extents.MiddelSocketSliceId, extents.AfterSocketSliceId });
            Assert.Equal(joined.Extents.RowNames, extents.RowNames);
            Assert.Throws<IOException>(() => PersistenceManager.Save(plan, file));
        }

        [Fact]
        public void GeneratorRefusesPositionsItCannotModel()
        {
            Assert.Throws<Exception>(() => Generator.GenerateContainerPlan(Positions("001:20"), new PositionFormat(), false));
            var mixedLengths = Positions("001:40");
            mixedLengths.Add(new PositionAndSize { Position = "00010284", Size = SizeInFeet.Feet40 });
            Assert.Throws<Exception>(() => Generator.GenerateContainerPlan(mixedLengths, PositionFormat.BBBRRTT, false));
            Assert.Throws<Exception>(() => Generator.GenerateContainerPlan(Positions("002:20"), PositionFormat.BBBRRTT, false));
        }

        internal const string ReferenceConfiguration = @"<?xml version='1.0' encoding='utf-8'?>
<ValreRenCfgProject xmlns='RCC'>
  <ProjectControl><projectdata projectinfoname='Try terminal' projectinfonumber='T-001' /></ProjectControl>
  <BayTool>
    <baydata projecttype='eTerminal'>
      <areas><area areaid='1' areaname='A' /></areas>
      <terminalformat delimiter1='' delimiter2='-' delimiter3='' formatfield1='Area' formatfield2='Stack' formatfield3='Row' formatfield4='Tier'
                      formatzerosinrow='true' formatzerosintier='false' formatmaxrowlength='2' formatmaxtierlength='1' />
      <bayplans>
        <bayplan bayplanid='10' areaid='1' bayplanpresentation='01'>
          <bays><bay customname='01' baytype='e40Foot' visible='True' rowsondeck='2' rowsinhold='0' tiersondeck='2' tiersinhold='0'>
            <baydescriptions rowsondeckdescription='' tiersondeckdescription='' />
            <containers><container row='1' tier='1' /><container row='1' tier='2' /><container row='2' tier='1' /><container row='2' tier='2' /></containers>
          </bay></bays>
        </bayplan>
        <bayplan bayplanid='11' areaid='1' bayplanpresentation='02'>
          <bays><bay customname='02' baytype='e40Foot' visible='True' rowsondeck='3' rowsinhold='0' tiersondeck='1' tiersinhold='0'>
            <baydescriptions rowsondeckdescription='L#M#R' tiersondeckdescription='' />
            <containers><container row='1' tier='1' /><container row='3' tier='1' /></containers>
          </bay></bays>
        </bayplan>
        <bayplan bayplanid='12' areaid='9' bayplanpresentation='03'><bays /></bayplan>
      </bayplans>
      <terminaloverviews>
        <terminaloverview overviewname='Yard' resolution='800x600' defaultitemwidth='13' defaultitemheight='13'>
          <terminaloverviewitems>
            <terminaloverviewitem bayplanid='10' xposition='10' yposition='20' angle='0' scalepercent='100' taborder='1' />
            <terminaloverviewitem bayplanid='11' xposition='60' yposition='20' angle='90' scalepercent='100' taborder='2' />
          </terminaloverviewitems>
        </terminaloverview>
      </terminaloverviews>
    </baydata>
  </BayTool>
</ValreRenCfgProject>";

        [Fact]
        public void ImportsATerminalFromAReferenceConfiguration()
        {
            string file = Path.Combine(ProgramRunner.NewTempFolder(), "ReferenceConfiguration.xml");
            File.WriteAllText(file, ReferenceConfiguration);

            ContainerPlan plan = new ImportRefConfigXml().Convert(file);

            Assert.Equal(ContainerPlanType.Terminal, plan.PlanType);
            Assert.Equal("T-001", plan.ProjectInfoNumber);
            Assert.Equal(new XYSize { X = 800, Y = 600 }, plan.Overviews[0].Size);
            Area area = plan.Areas.Single();
            // Rows keep their zeros up to two digits, tiers drop them; a bay plan of an unknown
            // area is left out.
            Assert.Equal(new[] { "A01-011", "A01-012", "A01-021", "A01-022" }, area.Slices[0].Locations.Select(l => l.MiddelSocket.FullName));
            // Named rows replace the row numbers: row 3 is the third name.
            Assert.Equal(new[] { "A02-L1", "A02-R1" }, area.Slices[1].Locations.Select(l => l.MiddelSocket.FullName));
            Assert.Equal("A02", area.GetFullSliceName(plan.Overviews[0].OverviewItems[1].Slice));
            Assert.Equal(90, plan.Overviews[0].OverviewItems[1].Angle);
        }

        [Fact]
        public void ImportsATerminalWithoutAreasIntoOneUnnamedArea()
        {
            string file = Path.Combine(ProgramRunner.NewTempFolder(), "ReferenceConfiguration.xml");
            File.WriteAllText(file, ReferenceConfiguration.Replace("<areas><area areaid='1' areaname='A' /></areas>", "<areas />").Replace("areaid='1'", "areaid='-1'"));

            ContainerPlan plan = new ImportRefConfigXml().Convert(file);

            Area area = plan.Areas.Single();
            Assert.Equal(new[] { "01-011", "01-012", "01-021", "01-022" }, area.Slices[0].Locations.Select(l => l.MiddelSocket.FullName));
        }
    }
}
