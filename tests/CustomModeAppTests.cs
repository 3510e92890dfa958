/*
 * Checks that Clone on the monitor, TV, HDMI and colour settings copies their fields into objects
 * the source doesn't share, and that changing a copy leaves the source as it was. Reflection
 * helpers find the Values fields, give each its own numbers, compare them as text and then alter
 * the copy to catch shared objects. Further tests cover turning rectangle edges into a Rect and
 * back, building and matching scan rates, delivering StatesChanged to the handlers attached when a
 * value is set, and reading the app name and chipset ID from the current Adapter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using CustomModeApp;
using GfxUIMetro;
using ServiceLibrary;
using Xunit;

namespace CustomModeApp.Tests
{
    public class StagedCopyTests
    {
        /// <summary>
        /// GetFields with no flags returns public fields, and the exact type test leaves out fields
        /// of any type derived from Values.
        /// </summary>
        static List<FieldInfo> ValuesFields(object settings)
        {
            return settings.GetType().GetFields().Where(f => f.FieldType == typeof(Values)).ToList();
        }

        static string Text(Values v)
        {
            // Joins the four numbers so one string comparison checks them all: Min 1, Max 101,
            // Default 51, Current 8 gives "1/101/51/8".
            return v.Min + "/" + v.Max + "/" + v.Default + "/" + v.Current;
        }

        // Gives each Values field numbers of its own, so that a field the copy leaves out shows.
        static void Fill(object settings)
        {
            int n = 1;
            foreach (FieldInfo field in ValuesFields(settings))
            {
                // The writes below reach the settings only because v is the object the field
                // already holds, so every Values field must be set before Fill runs.
                Values v = (Values)field.GetValue(settings);
                v.Min = n;
                v.Max = n + 100;
                v.Default = n + 50;
                v.Current = n + 7;
                // The second field therefore gets 2/102/52/9 and the third 3/103/53/10, so no two
                // fields look alike.
                n++;
            }
        }

        static void AssertCopiedApart(object source, object copy)
        {
            foreach (FieldInfo field in ValuesFields(source))
            {
                Values original = (Values)field.GetValue(source);
                Values copied = (Values)field.GetValue(copy);
                string before = Text(original);
                // The message names the field whose numbers differ, which points at the field the
                // copy missed.
                Assert.True(before == Text(copied), field.Name + " is not copied");
                // If the copy held the same Values object as the source, this -1 would show up in
                // the source's text and the next check would fail.
                copied.Current = -1;
                Assert.Equal(before, Text(original));
            }
        }

        [Fact]
        public void MonitorCopyHoldsEverySettingApart()
        {
            CAdvancedMonitorSettings source = new CAdvancedMonitorSettings { IsDegaussRequired = 3, IsDegaussSupported = true, IsFactDefSupported = true };
            Fill(source);
            // The repeated entry checks that the copy keeps duplicates and order, because
            // Assert.Equal compares the lists element by element.
            source.ColorTempList.AddRange(new[] { "6500K", "9300K", "6500K" });

            CAdvancedMonitorSettings copy = (CAdvancedMonitorSettings)source.Clone();

            // Fixes the field count, so adding or removing a Values field fails here until the
            // number is changed.
            Assert.Equal(41, ValuesFields(source).Count);
            AssertCopiedApart(source, copy);
            Assert.Equal(source.ColorTempList, copy.ColorTempList);
            // Clearing the copy's list while the source keeps its three entries shows the list
            // itself was copied.
            copy.ColorTempList.Clear();
            Assert.Equal(3, source.ColorTempList.Count);
            Assert.Equal(3u, copy.IsDegaussRequired);
            Assert.True(copy.IsDegaussSupported);
            Assert.True(copy.IsFactDefSupported);
        }

        [Fact]
        public void TVCopyHoldsEverySettingApart()
        {
            CAdvancedTVSettings source = new CAdvancedTVSettings { Flags = 5 };
            Fill(source);

            CAdvancedTVSettings copy = (CAdvancedTVSettings)source.Clone();

            // The TV settings have 21 Values fields, and Flags is checked on its own because it is
            // not a Values field.
            Assert.Equal(21, ValuesFields(source).Count);
            AssertCopiedApart(source, copy);
            Assert.Equal(5u, copy.Flags);
        }

        [Fact]
        public void HDMICopyHoldsEverySettingApart()
        {
            CAdvancedHDMISettings source = new CAdvancedHDMISettings { Flags = 1, ITContent = true, QuantizationRange = 2, PictureAspectRatio = 3 };

            CAdvancedHDMISettings copy = (CAdvancedHDMISettings)source.Clone();
            // Changing the copy while the source keeps 2 shows that the two objects hold separate
            // values.
            copy.QuantizationRange = 9;

            Assert.Equal(new object[] { 1u, true, 3u }, new object[] { copy.Flags, copy.ITContent, copy.PictureAspectRatio });
            Assert.Equal(2u, source.QuantizationRange);
        }
    }

    public class ColorCopyTests
    {
        [Theory]
        [InlineData(true, false, false)]
        [InlineData(false, true, true)]
        public void CopiesOnlyWhatIsSupported(bool gamma, bool hls, bool gamut)
        {
            // The gamma and HLS flags decide which groups Clone takes, while selectedColor is
            // expected in every case.
            CColor source = new CColor { bGammaSupport = gamma, bHLSSupport = hls, selectedColor = 2 };
            source.device.U32DeviceID = 0x8;
            source.gammaRamp.Red[10] = 500;
            source.Gamma.Current = 22;
            source.Brightness.Current = 40;
            source.Contrast.Current = 60;
            source.Hue.Current = 5;
            source.Saturation.Current = 70;
            // When gamut is false the source has no gamut expansion, and the copy must then have
            // none either.
            source.gamutExpansion = gamut ? new GamutExpansion { Current = CColor.GAMUTEXPANSIONDEFAULT } : null;

            CColor copy = (CColor)source.Clone();

            Assert.Equal(2, copy.selectedColor);
            // Device ID, ramp entry, Gamma, Brightness and Contrast count as one group: all are
            // copied with gamma support, and all stay zero without it.
            Assert.Equal(gamma ? new[] { 0x8, 500, 22, 40, 60 } : new[] { 0, 0, 0, 0, 0 },
                new[] { (int)copy.device.U32DeviceID, copy.gammaRamp.Red[10], copy.Gamma.Current, copy.Brightness.Current, copy.Contrast.Current });
            Assert.Equal(hls ? new[] { 5, 70 } : new[] { 0, 0 }, new[] { copy.Hue.Current, copy.Saturation.Current });
            Assert.Equal(gamut, copy.gamutExpansion != null);
            // Writing to the copy's ramp and device must leave the source's 500 and 0x8, so
            // neither is shared.
            copy.gammaRamp.Red[10] = 1;
            copy.device.U32DeviceID = 1;
            Assert.Equal(500, source.gammaRamp.Red[10]);
            Assert.Equal(0x8u, source.device.U32DeviceID);
            if (gamut)
            {
                Assert.NotSame(source.gamutExpansion, copy.gamutExpansion);
                Assert.Equal(CColor.GAMUTEXPANSIONDEFAULT, copy.gamutExpansion.Current);
            }
        }
    }

    public class PositionAndScanRateTests
    {
        [Fact]
        public void RectangleGoesToRectAndBack()
        {
            Rect rect = new Rect();
            // Right minus left gives width 3200 - 1920 = 1280, and bottom minus top gives height
            // 740 - 20 = 720.
            CFuncRectangle.CopyToRect(new CDisplayConfig.CRectangle { ILeft = 1920, ITop = 20, IRight = 3200, IBottom = 740 }, ref rect);
            Assert.Equal(new Rect(1920, 20, 1280, 720), rect);

            CDisplayConfig.CRectangle edges = new CDisplayConfig.CRectangle();
            CFuncRectangle.CopyFromRect(ref edges, rect);
            Assert.Equal(new[] { 1920, 20, 3200, 740 }, new[] { edges.ILeft, edges.ITop, edges.IRight, edges.IBottom });
        }

        [Fact]
        public void ScanRateTakesOnlyAScanRate()
        {
            CFuncScanRate taken = new CFuncScanRate(new CDisplayConfig.CScanRate { u16RefreshRate = 60, IsInterlaced = true });
            // The string argument is not a CScanRate, so the rate stays 0 and interlace stays
            // false.
            CFuncScanRate kept = new CFuncScanRate("60i");

            Assert.Equal(60, taken.u16RefreshRate);
            Assert.True(taken.IsInterlaced);
            Assert.Equal(0, kept.u16RefreshRate);
            Assert.False(kept.IsInterlaced);
        }

        [Theory]
        [InlineData(60, false, true)]
        [InlineData(60, true, false)]
        [InlineData(50, false, false)]
        public void ScanRateMatchesModeOnRateAndInterlace(int rate, bool interlaced, bool matches)
        {
            // Rows: 60 progressive matches, 60 interlaced differs only on interlace, and 50
            // differs only on rate.
            CDisplayConfig.CScanRate scanRate = new CDisplayConfig.CScanRate { u16RefreshRate = 60, IsInterlaced = false };
            CDisplayConfig.CMode mode = new CDisplayConfig.CMode { U32XResolution = 1920, U32YResolution = 1080, U16RefreshRate = (ushort)rate, BInterlaceFlag = interlaced };

            Assert.Equal(matches, CFuncScanRate.EqCondition(scanRate, mode));
        }
    }

    public class DPTopologiesTests
    {
        [Fact]
        public void StatesChangedReachesTheHandlersStillAttached()
        {
            DPTopologies topologies = new DPTopologies();
            // No handler is attached yet, so this value reaches neither list.
            topologies.GfxUIDPTopologyInstance = "before any handler";
            List<object> first = new List<object>();
            List<object> second = new List<object>();
            // Keeping the delegate in a variable lets the -= below remove exactly this handler.
            DPTopologies.StateChangedDelegate firstHandler = first.Add;
            topologies.StatesChanged += firstHandler;
            topologies.StatesChanged += second.Add;

            topologies.GfxUIDPTopologyInstance = topologies;
            topologies.StatesChanged -= firstHandler;
            topologies.GfxUIDPTopologyInstance = "again";

            // The first handler got only the value set while it was attached, and the second got
            // both later values in order.
            Assert.Equal(new object[] { topologies }, first);
            Assert.Equal(new object[] { topologies, "again" }, second);
        }
    }

    // Both tests set the driver's answers through Adapter.Current, so they run one after the other.
    public class DriverInformationTests
    {
        [Fact]
        public void AppNameFollowsTheGraphicsTheDriverReports()
        {
            // Swapping Adapter.Current between reads and getting a different name shows appName
            // follows the adapter in place at each read.
            Adapter.Current = new Adapter { IsIrisGraphics = true };
            Assert.Equal(Utils.LoadResource("ApplicationNameForIris"), gfxFunc.appName);
            Adapter.Current = new Adapter { IsIrisGraphics = false };
            Assert.Equal(Utils.LoadResource("ApplicationName"), gfxFunc.appName);
        }

        [Fact]
        public void ChipsetIDIsTheFamilyTheDriverReports()
        {
            Adapter.Current = new Adapter { Family = GRAPHICS_FAMILY.FAMILY_C };
            // The chipset ID is the numeric value of the family enum the adapter reports.
            Assert.Equal((ulong)GRAPHICS_FAMILY.FAMILY_C, ChipSetCheck.UlChipsetID);
        }
    }
}
