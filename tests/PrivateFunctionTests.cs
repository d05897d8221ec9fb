/*
 * Exercises the static rule functions of CPrivateFunctionDispatcher. Each rule reads and rewrites
 * a positional array of FunctionArgument items and reports through an environment. Items are
 * parsed from strings, so each test sets only the indexes a rule reads, then checks the values and
 * tree-item flags it writes back. The environment supplies the dialog answer and collects shown
 * messages, which most tests require to stay empty. xUnit makes a new instance, and so a fresh
 * environment, for each test.
 */
using System.Linq;
using System.Windows.Forms;
using Frame;
using IKS.DTM.PrivateFunctions;
using Xunit;

namespace Tests
{
    public class PrivateFunctionTests
    {
        private readonly TestEnvironment env = new TestEnvironment();

        /// <summary>
        /// Gives count items that all hold "0", so a test sets only the few indexes a rule reads.
        /// </summary>
        private static FunctionArgument[] Zeros(int count)
        {
            return FunctionArgument.Parse(Enumerable.Repeat("0", count));
        }

        private static FunctionArgument[] Args(params string[] words)
        {
            return FunctionArgument.Parse(words);
        }

        /// <summary>
        /// Looks only at the tiEnabled bit; other flags such as tiParentEnabled do not count.
        /// </summary>
        private static bool Enabled(IFunctionArgument arg)
        {
            return (arg.TreeItemFlags & TTreeItemFlags.tiEnabled) != 0;
        }

        private static string Values(IFunctionArgument[] args)
        {
            return string.Join(" ", args.Select(a => a.Value));
        }

        [Fact]
        public void HalloWorldIsTrueOnlyOnYes()
        {
            env.Answer = DialogResult.Yes;
            Assert.True(CPrivateFunctionDispatcher.HalloWorld(Args("5"), env));
            env.Answer = DialogResult.No;
            Assert.False(CPrivateFunctionDispatcher.HalloWorld(Args("5"), env));
            Assert.Equal("Hallo World: arg[0]=5", env.Messages[0]);
        }

        [Fact]
        public void Bitlist2MenuMapsItemsFromTwoOnAndTakesAnIndexedFirstArgument()
        {
            FunctionArgument[] args = Zeros(15);
            // 128, 512 and 8388608 are bits 7, 9 and 23. The assertion pins that together they
            // enable items 2, 4 and 14 and no other item from 2 to 14.
            args[1].IntValue = 128 | 512 | 8388608;
            Assert.True(CPrivateFunctionDispatcher.convBitlist2Menu(args, env));
            Assert.Equal(new[] { 2, 4, 14 }, Enumerable.Range(2, 13).Where(i => Enabled(args[i])));
            Assert.True((args[2].TreeItemFlags & TTreeItemFlags.tiParentEnabled) != 0);

            // With the indexed first item "#256", the same bit 128 enables item 3 instead of item
            // 2, so the first item moves the mapping by one.
            args = Args("#256", "128", "0", "0");
            CPrivateFunctionDispatcher.convBitlist2Menu(args, env);
            Assert.False(Enabled(args[2]));
            Assert.True(Enabled(args[3]));
        }

        [Fact]
        public void DeviceMenuSplitsIntoItemsAndJoinsBack()
        {
            FunctionArgument[] args = Zeros(9);
            // 16513 is 128 + 16384 + 1. The split copies 128 to item 1 and 16384 to item 8, keeps
            // item 0 unchanged and puts the 1 bit into no item.
            args[0].IntValue = 128 | 16384 | 1;
            CPrivateFunctionDispatcher.convDeviceMenu2DtmMenu(args, env);
            Assert.Equal("16513 128 0 0 0 0 0 0 16384", Values(args));

            args = Zeros(27);
            // The reverse call reads from item 2 on, one place later than the split writes,
            // because item 0 here holds the variant. 128 + 16384 = 16512 lands in item 1.
            args[2].IntValue = 128;
            args[9].IntValue = 16384;
            CPrivateFunctionDispatcher.convDtmMenu2DeviceMenu(args, env);
            Assert.Equal(16512, args[1].IntValue);

            FunctionArgument[] beyond = Args("-1", "256");
            CPrivateFunctionDispatcher.setDeviceMenuBeyondAddfunc(beyond, env);
            Assert.Equal(unchecked((int)0xE000017F), beyond[1].IntValue);
        }

        [Fact]
        public void DtmMenu2DeviceMenuForcesEachVariantsSettings()
        {
            FunctionArgument[] args = Zeros(28);
            // Variant 2 joins item 15's 1048576 into item 1, forces item 24 to 1, and adds 0x11 to
            // item 25 while keeping its 0x100.
            args[0].IntValue = 2;
            args[15].IntValue = 1048576;
            args[25].IntValue = 0x100;
            CPrivateFunctionDispatcher.convDtmMenu2DeviceMenu(args, env);
            Assert.Equal(1048576, args[1].IntValue);
            Assert.Equal(1, args[24].IntValue);
            Assert.Equal(0x111, args[25].IntValue);

            args = Zeros(28);
            // Variant 3 clears item 27, so 5 becomes 0.
            args[0].IntValue = 3;
            args[10].IntValue = 32768;
            args[27].IntValue = 5;
            CPrivateFunctionDispatcher.convDtmMenu2DeviceMenu(args, env);
            Assert.Equal(0, args[27].IntValue);
            // Variant 3 leaves a list that does not reach argument 27 alone.
            Assert.True(CPrivateFunctionDispatcher.convDtmMenu2DeviceMenu(args.Take(27).ToArray(), env));

            args = Zeros(28);
            // Variant 4 sets bit 1 of item 26: 6 | 1 = 7.
            args[0].IntValue = 4;
            args[26].IntValue = 6;
            CPrivateFunctionDispatcher.convDtmMenu2DeviceMenu(args, env);
            Assert.Equal(7, args[26].IntValue);
        }

        [Fact]
        public void CheckRangeKeepsPairsApartAndClamps()
        {
            // Items are name=value pairs. 41 and 42 must stay at least 20 apart, 43 and 44 at
            // least 50, no value goes below 0, and in every case the member listed second is the
            // one moved. Here 42 is raised to 80 + 20 = 100.
            FunctionArgument[] args = Args("41=80", "42=90", "43=10");
            CPrivateFunctionDispatcher.checkRange(args, env);
            Assert.Equal("80 100 10", Values(args));

            // 41 would be 10 - 20 = -10, so it is clamped to 0.
            args = Args("42=10", "41=20");
            CPrivateFunctionDispatcher.checkRange(args, env);
            Assert.Equal("10 0", Values(args));

            // 44 is raised to 20 + 50 = 70.
            args = Args("43=20", "44=60");
            CPrivateFunctionDispatcher.checkRange(args, env);
            Assert.Equal("20 70", Values(args));

            // 43 is lowered to 90 - 50 = 40. 41 has no partner in this list and keeps its 0.
            args = Args("44=90", "43=60", "41=0");
            CPrivateFunctionDispatcher.checkRange(args, env);
            Assert.Equal("90 40 0", Values(args));

            // A gap of 40 already meets the minimum of 20, so nothing moves.
            args = Args("41=10", "42=50");
            CPrivateFunctionDispatcher.checkRange(args, env);
            Assert.Equal("10 50", Values(args));
        }

        [Fact]
        public void ConvertVersionSplitsOnlyWhenAskedTo()
        {
            // Item 0 = 0 asks for the split. 4260355 is 0x410203, and its three bytes come back as
            // the letter A and the numbers 2 and 3.
            FunctionArgument[] args = Args("0", "4260355", "", "0", "0");
            CPrivateFunctionDispatcher.convertVersion(args, env);
            Assert.Equal("0 4260355 A 2 3", Values(args));

            // Item 0 = 1 leaves the three result items as given, including the empty text.
            args = Args("1", "4260355", "", "0", "0");
            CPrivateFunctionDispatcher.convertVersion(args, env);
            Assert.Equal("1 4260355  0 0", Values(args));
        }

        [Theory]
        [InlineData(0, 0, 32, 36)]
        [InlineData(1, 0, 33, 37)]
        [InlineData(0, 1, 34, 38)]
        [InlineData(1, 1, 35, 0)]
        public void ConfigOutputEnablesTheItemThatTheSelectorPicks(int selector, int option, int item, int valueItem)
        {
            // Item 24 = 0x11 switches the block on. The picked item is 32 + selector + 2 × option,
            // so selector 1 with option 0 picks item 33.
            FunctionArgument[] args = Zeros(89);
            args[24].IntValue = 0x11;
            args[15].IntValue = selector;
            args[19].IntValue = option;
            // The picked item's value (0, 1 or 7) enables item 36, 37 or 38 for itself and 44, 45
            // or 46 for the second block.
            args[item].IntValue = args[item + 8].IntValue = item == 32 ? 0 : item == 33 ? 1 : item == 34 ? 7 : 3;
            CPrivateFunctionDispatcher.configOutput(args, env);
            Assert.Equal(new[] { item }, Enumerable.Range(32, 4).Where(i => Enabled(args[i])));
            Assert.Equal(new[] { item + 8 }, Enumerable.Range(40, 4).Where(i => Enabled(args[i])));
            Assert.All(Enumerable.Range(32, 4), i => Assert.Equal(args[item].IntValue, args[i].IntValue));
            Assert.Equal(valueItem == 0 ? new int[0] : new[] { valueItem }, Enumerable.Range(36, 3).Where(i => Enabled(args[i])));
            Assert.Equal(valueItem == 0 ? new int[0] : new[] { valueItem + 8 }, Enumerable.Range(44, 3).Where(i => Enabled(args[i])));
            Assert.True(Enabled(args[28]) && Enabled(args[86]) && Enabled(args[87]) && Enabled(args[88]));

            // With item 24 = 0, every flag from 28 to 46 and on 86 to 88 is cleared, including
            // those the first call set.
            args[24].IntValue = 0;
            CPrivateFunctionDispatcher.configOutput(args, env);
            Assert.DoesNotContain(Enumerable.Range(28, 19).Concat(new[] { 86, 87, 88 }), i => args[i].TreeItemFlags != 0);
            Assert.Empty(env.Messages);
        }

        [Fact]
        public void CheckGlobalDependenciesInTheAlternativeMode()
        {
            // Item 0 = 2 selects the alternative mode. Here 11 is copied into 10, 27 into 26, 3
            // into 4 to 6, 7 into 8, and item 85's 9 goes to 47, 48 and 84.
            FunctionArgument[] args = Zeros(89);
            args[0].IntValue = 2;
            args[1].IntValue = 128 | 268435456;
            args[2].IntValue = 32768;
            args[11].IntValue = 4;
            args[27].IntValue = 5;
            args[50].IntValue = 512 | 16;
            args[58].IntValue = 8693;
            args[3].IntValue = 6;
            args[7].IntValue = 8;
            args[21].IntValue = 1;
            args[85].IntValue = 9;
            args[81].IntValue = 2;
            Assert.True(CPrivateFunctionDispatcher.checkGlobalDependencies(args, env));

            Assert.True(Enabled(args[9]));
            Assert.True(Enabled(args[11]) && !Enabled(args[10]) && args[10].IntValue == 4);
            // Only the source items of each copied group stay enabled, so 3 and 7 are the only
            // enabled items in 3 to 8.
            Assert.Equal(new[] { 3, 7 }, Enumerable.Range(3, 6).Where(i => Enabled(args[i])));
            Assert.Equal("6 6 6 8 8", string.Join(" ", Enumerable.Range(3, 6).Where(i => i != 7).Select(i => args[i].Value)));
            Assert.True(Enabled(args[59]) && Enabled(args[60]) && Enabled(args[61]) && Enabled(args[62]));
            Assert.True(!Enabled(args[12]) && Enabled(args[16]) && !Enabled(args[20]));
            Assert.True(Enabled(args[27]) && !Enabled(args[26]) && args[26].IntValue == 5);
            Assert.True(Enabled(args[85]) && args[47].IntValue == 9 && args[48].IntValue == 9 && args[84].IntValue == 9);
            Assert.Equal(new[] { 51, 56 }, Enumerable.Range(51, 7).Where(i => Enabled(args[i])));
            Assert.True(Enabled(args[82]) && Enabled(args[83]));
            Assert.Equal(new[] { 63, 80 }, Enumerable.Range(63, 18).Where(i => Enabled(args[i])));
            Assert.Empty(env.Messages);
        }

        [Fact]
        public void CheckGlobalDependenciesInTheStandardMode()
        {
            // With item 0 left at 0 (the standard mode), copying runs the other way: 10 into 11,
            // 26 into 27, and 47 into 48, 84 and 85. Item 85's 0xFFFF is therefore overwritten
            // with 4.
            FunctionArgument[] args = Zeros(89);
            args[1].IntValue = 256;
            args[10].IntValue = 3;
            args[26].IntValue = 2;
            args[49].IntValue = 512 | 32;
            args[47].IntValue = 4;
            args[15].IntValue = 1;
            args[58].IntValue = 8692;
            args[85].IntValue = 0xFFFF;
            Assert.True(CPrivateFunctionDispatcher.checkGlobalDependencies(args, env));

            Assert.False(Enabled(args[9]));
            Assert.True(Enabled(args[10]) && !Enabled(args[11]) && args[11].IntValue == 3);
            Assert.DoesNotContain(Enumerable.Range(3, 6).Concat(new[] { 59, 60, 61, 62 }), i => Enabled(args[i]));
            Assert.True(Enabled(args[12]) && Enabled(args[13]) && Enabled(args[14]) && !Enabled(args[16]) && !Enabled(args[20]));
            Assert.True(Enabled(args[26]) && args[27].IntValue == 2);
            Assert.True(Enabled(args[47]) && args[48].IntValue == 4 && args[84].IntValue == 4);
            // Device type 8692 clears bits 4 to 7 and 12 to 13 of item 85 after the copy.
            Assert.Equal(4 & unchecked((int)0xFFFFCF0F), args[85].IntValue);
            Assert.Equal(new[] { 52 }, Enumerable.Range(51, 7).Where(i => Enabled(args[i])));
            Assert.False(Enabled(args[82]));
            Assert.Equal(new[] { 64 }, Enumerable.Range(63, 18).Where(i => Enabled(args[i])));
            Assert.Empty(env.Messages);
        }

        [Fact]
        public void AnExceptionInAConfigRuleIsShown()
        {
            // Thirty items are too few for the indexes these rules read. Each rule still returns
            // true, and the IndexOutOfRangeException is shown as one message per call instead of
            // being thrown.
            FunctionArgument[] args = Zeros(30);
            args[24].IntValue = 1;
            Assert.True(CPrivateFunctionDispatcher.configOutput(args, env));
            Assert.True(CPrivateFunctionDispatcher.configDeviceMenu(args, env));
            Assert.True(CPrivateFunctionDispatcher.adaptToCurrentDeviceOptions(Args("4", "0", "0", "0"), env));
            Assert.Equal(3, env.Messages.Count);
            Assert.All(env.Messages, m => Assert.Contains("IndexOutOfRangeException", m));
        }

        [Fact]
        public void NullOrShortArgumentListsAreRefusedOrLeftAlone()
        {
            // The rules differ on bad input. convBitlist2Menu, checkRange and configBusPara return
            // false for null or too-short lists, while the others return true and leave a short
            // list unchanged.
            Assert.False(CPrivateFunctionDispatcher.convBitlist2Menu(null, env));
            Assert.False(CPrivateFunctionDispatcher.convBitlist2Menu(Args("0", "255"), env));
            Assert.False(CPrivateFunctionDispatcher.checkRange(null, env));
            Assert.False(CPrivateFunctionDispatcher.configBusPara(Zeros(8), env));
            Assert.True(CPrivateFunctionDispatcher.convertVersion(null, env));
            Assert.True(CPrivateFunctionDispatcher.convertServiceTime(null, env));
            Assert.True(CPrivateFunctionDispatcher.convDtmMenu2DeviceMenu(Args("0"), env));
            FunctionArgument[] one = Args("255");
            Assert.True(CPrivateFunctionDispatcher.convDeviceMenu2DtmMenu(one, env));
            Assert.Equal("255", one[0].Value);
        }

        [Fact]
        public void ServiceTimeSplitsAndJoinsDroppingSeconds()
        {
            // 90061 s = 86400 + 3600 + 60 + 1, so the split gives 1 day, 1 hour and 1 minute and
            // drops the last second.
            FunctionArgument[] args = Args("0", "90061", "0", "0", "0");
            CPrivateFunctionDispatcher.convertServiceTime(args, env);
            Assert.Equal("0 90061 1 1 1", Values(args));

            args[0].IntValue = 1;
            // On the join, item 4 counts days: 2 × 86400 + 3600 + 60 = 176460. The dropped second
            // is not restored.
            args[4].IntValue = 2;
            CPrivateFunctionDispatcher.convertServiceTime(args, env);
            Assert.Equal(176460, args[1].IntValue);
        }

        [Fact]
        public void DeviceOptionsClearWhatAMissingOptionNeeds()
        {
            // Variant 1 with item 2 = 0 clears bit 20 of the -1 mask in item 3 and zeroes item 4.
            FunctionArgument[] args = Args("1", "0", "0", "-1", "5");
            CPrivateFunctionDispatcher.adaptToCurrentDeviceOptions(args, env);
            Assert.Equal(unchecked((int)0xFFEFFFFF) + " 0", args[3].Value + " " + args[4].Value);

            // Variant 2 depends on the device type in item 1. 8693 clears bits 11 and 19 and
            // zeroes items 5 and 6, 8792 clears only bit 11 and zeroes item 5, and 8692 with item
            // 2 = 0 keeps the mask and items 5 and 6 but zeroes item 7. Item 4 is left out of each
            // comparison.
            args = Args("2", "8693", "1", "-1", "0", "5", "6", "7");
            CPrivateFunctionDispatcher.adaptToCurrentDeviceOptions(args, env);
            Assert.Equal(unchecked((int)0xFFF7F7FF) + " 0 0 7", string.Join(" ", args.Skip(3).Where((a, i) => i != 1).Select(a => a.Value)));
            args = Args("2", "8792", "1", "-1", "0", "5", "6", "7");
            CPrivateFunctionDispatcher.adaptToCurrentDeviceOptions(args, env);
            Assert.Equal(unchecked((int)0xFFFFF7FF) + " 0 6 7", string.Join(" ", args.Skip(3).Where((a, i) => i != 1).Select(a => a.Value)));
            args = Args("2", "8692", "0", "-1", "0", "5", "6", "7");
            CPrivateFunctionDispatcher.adaptToCurrentDeviceOptions(args, env);
            Assert.Equal("-1 5 6 0", string.Join(" ", args.Skip(3).Where((a, i) => i != 1).Select(a => a.Value)));

            // Variant 3 clears bit 25 and zeroes item 8. Variant 4 with item 2 = 1 changes neither
            // the mask nor item 9.
            args = Args("3", "0", "0", "-1", "0", "0", "0", "0", "8");
            CPrivateFunctionDispatcher.adaptToCurrentDeviceOptions(args, env);
            Assert.Equal(unchecked((int)0xFDFFFFFF) + " 0", args[3].Value + " " + args[8].Value);
            args = Args("4", "0", "1", "-1", "0", "0", "0", "0", "0", "9");
            CPrivateFunctionDispatcher.adaptToCurrentDeviceOptions(args, env);
            Assert.Equal("-1 9", args[3].Value + " " + args[9].Value);

            // With item 0 = 1, dependencyPossensor_pco zeroes item 1 and clears bit 15 of item 2.
            args = Args("1", "5", "-1");
            CPrivateFunctionDispatcher.dependencyPossensor_pco(args, env);
            Assert.Equal("1 0 " + unchecked((int)0xFFFF7FFF), Values(args));

            // resetCheckMfi sets item 1 to 1 for item 0 = 7 and to 0 for item 0 = 0, whatever item
            // 1 held before.
            args = Args("7", "5");
            CPrivateFunctionDispatcher.resetCheckMfi(args, env);
            Assert.Equal("1", args[1].Value);
            args[0].IntValue = 0;
            CPrivateFunctionDispatcher.resetCheckMfi(args, env);
            Assert.Equal("0", args[1].Value);
        }

        [Fact]
        public void VariableRangesFollowTheType()
        {
            // Item 0 picks a type that writes bounds to items 2 to 5 and a value to item 6. Type 1
            // keeps an item 1 of 30 even though that is outside its 0 to 21 range.
            FunctionArgument[] args = Args("1", "30", "9", "9", "9", "9", "9", "0", "0", "0");
            CPrivateFunctionDispatcher.setVariableRanges(args, env);
            Assert.Equal("1 30 0 21 -9999 9999 3 0 0 0", Values(args));

            // Type 2 resets item 1's 30 to the lower bound 0, raises item 8's -5 to 0, and sets
            // item 9 to 1000.
            args = Args("2", "30", "9", "9", "9", "9", "9", "0", "-5", "-5");
            CPrivateFunctionDispatcher.setVariableRanges(args, env);
            Assert.Equal("2 0 0 10 0 9999 3 0 0 1000", Values(args));

            // For type 3, the bounds in items 4 and 5 follow item 1: 11 (raised from 5) gives -200
            // to 800, and 12 gives -2000 to 8000. Item 8 is clamped into those bounds, so 900
            // becomes 800 and -3000 becomes -2000.
            args = Args("3", "5", "9", "9", "9", "9", "9", "0", "900", "900");
            CPrivateFunctionDispatcher.setVariableRanges(args, env);
            Assert.Equal("3 11 11 12 -200 800 1 0 800 -200", Values(args));

            args = Args("3", "12", "9", "9", "9", "9", "9", "4", "-3000", "-3000");
            CPrivateFunctionDispatcher.setVariableRanges(args, env);
            Assert.Equal("3 12 11 12 -2000 8000 1 1 -2000 8000", Values(args));

            // The unknown type 9 gets the same results as type 1.
            args = Args("9", "30", "9", "9", "9", "9", "9", "0", "0", "0");
            CPrivateFunctionDispatcher.setVariableRanges(args, env);
            Assert.Equal("9 30 0 21 -9999 9999 3 0 0 0", Values(args));
        }

        [Fact]
        public void DisplayTextsForDecimalsAndRanges()
        {
            // Item 0 = 1 divides by 10 to the power of item 2, so 12345 becomes 123.45. Item 0 = 0
            // multiplies instead and prints that many decimals, so 1.2345 becomes 1234.500. A
            // count of 7 leaves 12345 as it is.
            Assert.Equal("123.45", CPrivateFunctionDispatcher.ConvertDp(Args("1", "12345", "2"), env));
            Assert.Equal("1234.500", CPrivateFunctionDispatcher.ConvertDp(Args("0", "1.2345", "3"), env));
            Assert.Equal("12345", CPrivateFunctionDispatcher.ConvertDp(Args("1", "12345", "7"), env));

            // convertRange returns low..high pairs joined by commas and also rewrites its items.
            // Item 4's 2 becomes 0 here and 24 stays in the next case, while a 0 in item 0 sets
            // items 0 to 3 to 1 and item 4 to 0.
            FunctionArgument[] args = Args("5", "0", "0", "0", "2");
            Assert.Equal("0..0,24..24", CPrivateFunctionDispatcher.convertRange(args, env));
            Assert.Equal("5 0 0 0 0", Values(args));

            args = Args("12", "0", "0", "0", "24");
            Assert.Equal("24..24,12..12", CPrivateFunctionDispatcher.convertRange(args, env));
            Assert.Equal("24", args[4].Value);

            args = Args("0", "0", "0", "0", "7");
            Assert.Equal("0..0", CPrivateFunctionDispatcher.convertRange(args, env));
            Assert.Equal("1 1 1 1 0", Values(args));
        }
    }
}
