/*
 * Static handlers that each take an array of argument objects plus an environment, read values at
 * fixed positions in the array and write their results back into those same objects, either as new
 * values or as enabled and visible flags on tree items. Much of the work follows one pattern: a
 * mode value picks which of two or more equivalent entries stays editable, and the others are
 * disabled and overwritten with its value so they stay equal. Several methods turn a bit mask into
 * per-item enable flags or back again. checkGlobalDependencies runs ten of the config methods in a
 * row on one shared array, so those methods assume one fixed argument layout that reaches index
 * 88. No method keeps state between calls.
 */
using IKS.DTM.PrivateFunctions;
using System.Globalization;
using System.Windows.Forms;
using System;

/// <summary>
/// Holds only static methods and no fields. Every handler has the same parameters; ConvertDp and
/// convertRange return a string and all others return a bool.
/// </summary>
public class CPrivateFunctionDispatcher
{
	/// <summary>
	/// Shows a Yes/No question through the environment that includes the text of the first
	/// argument, and returns true only when the user answers Yes.
	/// </summary>
	public static bool HalloWorld(IFunctionArgument[] args, IAppEnvironment env)
	{
		// Stays empty when the array is null or empty, so the message still appears with nothing
		// after the equals sign.
		string value = string.Empty;
		if (args != null && args.Length > 0)
		{
			value = args[0].Value;
		}
		DialogResult dialogResult = env.ShowMessage("Hallo World: arg[0]=" + value, "Message from Private Function Template", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
		return dialogResult == DialogResult.Yes;
	}

	/// <summary>
	/// Enables or disables menu items from a bit list. Item k (from 2 upward) follows bit
	/// menuBits[k - 2], so item 2 follows 128 and item 14 follows 8388608. With 13 table entries,
	/// at most 15 arguments can be mapped.
	/// </summary>
	public static bool convBitlist2Menu(IFunctionArgument[] args, IAppEnvironment env)
	{
		// Unlike the 18-entry table in configDeviceMenu, this table skips 32768 and 65536 and
		// stops at 8388608, so the same bit can land on different item positions in the two
		// methods.
		int[] menuBits = new int[13]
		{
			128, 256, 512, 1024, 2048, 4096, 8192, 16384, 131072, 262144,
			524288, 1048576, 8388608
		};
		// At least three arguments are needed: the two possible sources of the bit list plus one
		// item. With fewer, nothing changes and false is returned.
		if (args != null && args.Length > 2)
		{
			// The bit list comes from args[0] when args[0] carries the pfIsIndexed parameter flag,
			// otherwise from args[1]; args[1] is never treated as a menu item because the loop
			// starts at 2. The text is parsed by Convert.ToInt32, so non-numeric text throws.
			int bitlist = ((args[0].ParameterFlags & TParameterFlags.pfIsIndexed) != 0) ? Convert.ToInt32(args[0].Value) : Convert.ToInt32(args[1].Value);
			for (short index = 2; index < args.Length; index++)
			{
				// Example: a bit list of 384 (128 + 256) enables items 2 and 3 and disables every
				// later item.
				if ((bitlist & menuBits[index - 2]) > 0)
				{
					// tiEnabled and tiParentEnabled are always set or cleared together in this
					// loop.
					args[index].TreeItemFlags |= TTreeItemFlags.tiEnabled;
					args[index].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				}
				else
				{
					args[index].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[index].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Keeps the value of args[0] and any partner argument a minimum distance apart: IDs "41" and
	/// "42" must be at least 25 apart, "43" and "44" at least 50. Only partners are moved, never
	/// args[0], and every matching partner in the array is handled.
	/// </summary>
	public static bool checkRange(IFunctionArgument[] args, IAppEnvironment env)
	{
		if (args != null)
		{
			short index = 0;
			// args[0].ID can equal only one of the four strings, so at most one block runs; an
			// array with any other first ID comes back unchanged.
			if (args[0].ID == "41")
			{
				for (index = 1; index < args.Length; index++)
				{
					// Example: args[0] is 60 and a "42" partner holds 50; |60 - 50| = 10 < 25, so
					// the partner becomes 85 even though it started below. With args[0] at 80 the
					// result 105 is capped at 100.
					if (args[index].ID == "42" && Math.Abs(args[0].IntValue - args[index].IntValue) < 25)
					{
						args[index].IntValue = args[0].IntValue + 25;
						if (args[index].IntValue > 100)
						{
							args[index].IntValue = 100;
						}
					}
				}
			}
			// Mirror of the block above: a "41" partner within 25 moves to args[0] - 25 and is
			// floored at 0, e.g. args[0] of 10 gives -15, stored as 0, which leaves a gap of only
			// 10.
			if (args[0].ID == "42")
			{
				for (index = 1; index < args.Length; index++)
				{
					if (args[index].ID == "41" && Math.Abs(args[0].IntValue - args[index].IntValue) < 25)
					{
						args[index].IntValue = args[0].IntValue - 25;
						if (args[index].IntValue < 0)
						{
							args[index].IntValue = 0;
						}
					}
				}
			}
			// Same rule with a distance of 50 for IDs "43" and "44"; the result is still capped at
			// 100.
			if (args[0].ID == "43")
			{
				for (index = 1; index < args.Length; index++)
				{
					if (args[index].ID == "44" && Math.Abs(args[0].IntValue - args[index].IntValue) < 50)
					{
						args[index].IntValue = args[0].IntValue + 50;
						if (args[index].IntValue > 100)
						{
							args[index].IntValue = 100;
						}
					}
				}
			}
			// A "43" partner within 50 of a "44" args[0] moves to args[0] - 50, floored at 0; e.g.
			// args[0] of 70 and a partner of 40 give 20.
			if (args[0].ID == "44")
			{
				for (index = 1; index < args.Length; index++)
				{
					if (args[index].ID == "43" && Math.Abs(args[0].IntValue - args[index].IntValue) < 50)
					{
						args[index].IntValue = args[0].IntValue - 50;
						if (args[index].IntValue < 0)
						{
							args[index].IntValue = 0;
						}
					}
				}
			}
			// Returns true for any non-null array whether or not a partner moved; false only for a
			// null array.
			return true;
		}
		return false;
	}

	/// <summary>
	/// When args[0] is 0, splits a packed version number into three parts: the part above 65536
	/// becomes a one-character string in args[2], the next byte goes to args[3] and the lowest byte
	/// to args[4]. Any other args[0] leaves everything unchanged, and true is returned in every
	/// case.
	/// </summary>
	public static bool convertVersion(IFunctionArgument[] args, IAppEnvironment env)
	{
		if (args != null && args[0].IntValue == 0)
		{
			// The cast truncates the double toward zero before the split.
			int version = (int)args[1].DoubleValue;
			// Example: 4325635 = 66 * 65536 + 259, so major is 66; 259 = 1 * 256 + 3 then gives
			// minor 1 and patch 3.
			int major = version / 65536;
			// Convert.ToChar turns the number into the character with that code, so major 66 is
			// stored as "B"; a major outside the char range makes Convert.ToChar throw.
			args[2].Value = Convert.ToString(Convert.ToChar(major));
			int minor = version % 65536;
			// patch is taken from the remainder before minor is divided down, so these two lines
			// must stay in this order.
			int patch = minor % 256;
			minor /= 256;
			args[3].IntValue = minor;
			args[4].IntValue = patch;
		}
		return true;
	}

	/// <summary>
	/// Splits the mask in args[0] into single-bit values: argument k (from 1 upward) receives bit k
	/// + 6 of the mask if that bit is set, else 0. Returns true even when fewer than two arguments
	/// mean nothing is done.
	/// </summary>
	public static bool convDeviceMenu2DtmMenu(IFunctionArgument[] args, IAppEnvironment env)
	{
		if (args != null && 1 < args.Length)
		{
			for (short index = 1; index < args.Length; index++)
			{
				// Addition binds tighter than <<, so this is 1 << (index + 6): args[1] tests 128
				// and args[2] tests 256. With args[0] = 384, args[1] gets 128, args[2] gets 256
				// and the rest get 0.
				int bit = args[0].IntValue & (1 << index + 6);
				if (bit != 0)
				{
					// The stored value is the bit itself, not 1, so adding up the outputs rebuilds
					// the masked bits.
					args[index].IntValue = 1 << index + 6;
				}
				else
				{
					args[index].IntValue = 0;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Rebuilds a mask in args[1] by adding up the 22 entries args[2] to args[23], then applies
	/// follow-up changes chosen by args[0]. The loop needs at least 24 arguments, case 2 needs 26
	/// and case 4 needs 27.
	/// </summary>
	public static bool convDtmMenu2DeviceMenu(IFunctionArgument[] args, IAppEnvironment env)
	{
		short menuCount = 22;
		int sum = 0;
		if (args != null && 1 < args.Length)
		{
			// When each entry is zero or a distinct single bit, the sum equals their bitwise OR;
			// e.g. 128 + 0 + 1024 gives 1152.
			for (short index = 2; index < menuCount + 2; index++)
			{
				sum += args[index].IntValue;
			}
			// The sum is stored before the switch, and the switch writes only other positions, so
			// its changes never reach args[1].
			args[1].IntValue = sum;
			uint flags;
			// Values other than 2, 3 and 4 change nothing beyond args[1].
			switch (args[0].IntValue)
			{
			case 2:
				// Case 2: if args[15] holds 1048576, args[24] becomes 1 and bits 0x01 and 0x10 are
				// set in args[25]; otherwise nothing changes.
				if (1048576 == args[15].IntValue)
				{
					args[24].IntValue = 1;
					// The round trip through uint lets unsigned masks be applied; in an unchecked
					// context both casts keep the bit pattern, so a negative IntValue comes back
					// unchanged apart from the masked bits.
					flags = (uint)args[25].IntValue;
					flags |= 0x11u;
					args[25].IntValue = (int)flags;
				}
				break;
			case 3:
				// Case 3 checks the length first, so arrays of 27 or fewer arguments skip clearing
				// args[27] instead of failing.
				if (27 < args.Length && 32768 == args[10].IntValue)
				{
					args[27].IntValue = 0;
				}
				break;
			case 4:
				// Case 4 sets bit 0 of args[26] unconditionally and leaves its other bits as they
				// were.
				flags = (uint)args[26].IntValue;
				flags |= 1u;
				args[26].IntValue = (int)flags;
				break;
			}
		}
		return true;
	}

	/// <summary>
	/// Runs ten config methods in a row on the same array, ignores their results and returns true
	/// if it finishes. configOutput, configDisplayItems, configAddDiagnose and configDeviceMenu
	/// catch and display their own exceptions, but an exception thrown in any of the other six
	/// propagates out and stops the remaining calls. The highest index touched is 88, so the full
	/// chain needs at least 89 arguments.
	/// </summary>
	public static bool checkGlobalDependencies(IFunctionArgument[] args, IAppEnvironment env)
	{
		configCutoff(args, env);
		configCodefunc(args, env);
		configBusPara(args, env);
		configSigErr(args, env);
		configBinIn(args, env);
		configOutput(args, env);
		configDisplayItems(args, env);
		configAddDiagnose(args, env);
		configPcontrol(args, env);
		configDeviceMenu(args, env);
		return true;
	}

	/// <summary>
	/// Enables args[9] only while args[2] is 32768 and clears both of its flags otherwise; its
	/// value is not touched.
	/// </summary>
	public static bool configCutoff(IFunctionArgument[] args, IAppEnvironment env)
	{
		if (32768 == args[2].IntValue)
		{
			args[9].TreeItemFlags |= TTreeItemFlags.tiEnabled;
			args[9].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
		}
		else
		{
			args[9].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
			args[9].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
		}
		return true;
	}

	/// <summary>
	/// args[10] and args[11] form a pair: args[2] equal to 32768 makes args[11] the editable one,
	/// and any other value makes args[10] editable. The disabled entry is overwritten with the
	/// editable one's value, so both hold the same number whichever branch ran.
	/// </summary>
	public static bool configCodefunc(IFunctionArgument[] args, IAppEnvironment env)
	{
		if (32768 == args[2].IntValue)
		{
			args[10].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
			args[10].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
			args[11].TreeItemFlags |= TTreeItemFlags.tiEnabled;
			args[11].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
			args[10].IntValue = args[11].IntValue;
		}
		else
		{
			args[10].TreeItemFlags |= TTreeItemFlags.tiEnabled;
			args[10].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
			args[11].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
			args[11].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
			args[11].IntValue = args[10].IntValue;
		}
		return true;
	}

	/// <summary>
	/// Sets enable flags for args[3] to args[8] and args[59] to args[62] from the value in args[0],
	/// the type code in args[58] and whether args[2] is 32768. Needs more than 8 arguments,
	/// otherwise it returns false without changing anything; past that guard it reads up to
	/// args[62].
	/// </summary>
	public static bool configBusPara(IFunctionArgument[] args, IAppEnvironment env)
	{
		short index = 0;
		// modeFlag records args[2] == 32768 and busFlag records a non-zero args[0]; both feed only
		// the final decision on args[60].
		short modeFlag = 0;
		short busFlag = 0;
		if (args != null && 8 < args.Length)
		{
			if (32768 == args[2].IntValue)
			{
				modeFlag = 1;
			}
			else
			{
				modeFlag = 0;
			}
			// Only tiEnabled is changed for args[59] to args[62]; their tiParentEnabled flags are
			// left as they are.
			if (args[0].IntValue != 0)
			{
				args[59].TreeItemFlags |= TTreeItemFlags.tiEnabled;
				busFlag = 1;
				// args[61] is enabled only for type codes 8692 and 8693; under a non-zero args[0]
				// with any other code it keeps whatever flags it had.
				if (8692 == args[58].IntValue || 8693 == args[58].IntValue)
				{
					args[61].TreeItemFlags |= TTreeItemFlags.tiEnabled;
				}
				args[62].TreeItemFlags |= TTreeItemFlags.tiEnabled;
			}
			else
			{
				args[59].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				busFlag = 0;
				args[61].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[62].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
			}
			// Only args[0] == 2 picks entries from args[3] to args[8]. These split into the groups
			// {3, 4, 5} and {6, 7, 8}; each branch enables one entry per group and copies its
			// value into the other two of that group.
			if (2 == args[0].IntValue)
			{
				// Type codes 8693 and 8793 choose between the first two members of each group by
				// args[2]; other codes take the third members, args[5] and args[8]. Example: code
				// 8693 with args[2] = 32768 keeps args[3] and args[7] editable, so args[4] and
				// args[5] get args[3]'s value and args[6] and args[8] get args[7]'s.
				if (8693 == args[58].IntValue || 8793 == args[58].IntValue)
				{
					if (32768 == args[2].IntValue)
					{
						args[3].TreeItemFlags |= TTreeItemFlags.tiEnabled;
						args[3].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
						args[7].TreeItemFlags |= TTreeItemFlags.tiEnabled;
						args[7].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
						args[4].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
						args[4].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
						args[5].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
						args[5].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
						args[6].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
						args[6].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
						args[8].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
						args[8].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
						args[4].IntValue = args[3].IntValue;
						args[5].IntValue = args[3].IntValue;
						args[6].IntValue = args[7].IntValue;
						args[8].IntValue = args[7].IntValue;
					}
					else
					{
						args[4].TreeItemFlags |= TTreeItemFlags.tiEnabled;
						args[4].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
						args[6].TreeItemFlags |= TTreeItemFlags.tiEnabled;
						args[6].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
						args[3].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
						args[3].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
						args[5].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
						args[5].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
						args[7].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
						args[7].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
						args[8].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
						args[8].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
						args[3].IntValue = args[4].IntValue;
						args[5].IntValue = args[4].IntValue;
						args[7].IntValue = args[6].IntValue;
						args[8].IntValue = args[6].IntValue;
					}
				}
				else
				{
					args[5].TreeItemFlags |= TTreeItemFlags.tiEnabled;
					args[5].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
					args[8].TreeItemFlags |= TTreeItemFlags.tiEnabled;
					args[8].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
					args[3].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[3].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[4].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[4].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[6].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[6].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[7].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[7].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[3].IntValue = args[5].IntValue;
					args[4].IntValue = args[5].IntValue;
					args[6].IntValue = args[8].IntValue;
					args[7].IntValue = args[8].IntValue;
				}
			}
			else
			{
				// Any args[0] other than 2 disables all six entries but leaves their values alone.
				for (index = 3; index < 9; index++)
				{
					args[index].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[index].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				}
			}
			// args[60] is enabled when args[2] is 32768 or args[0] is non-zero, and disabled only
			// when both are off.
			if (1 == modeFlag || 1 == busFlag)
			{
				args[60].TreeItemFlags |= TTreeItemFlags.tiEnabled;
			}
			else
			{
				args[60].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Manages two similar groups of entries. The first group (args[12], args[13], args[14]) is
	/// active only when args[21] and args[22] are both 0; the second (args[16], args[17], args[18])
	/// only when args[2] is 32768. In each group the last entry also needs its option value,
	/// args[15] or args[19], to be 1. args[20] is enabled only when neither group is active.
	/// </summary>
	public static bool configSigErr(IFunctionArgument[] args, IAppEnvironment env)
	{
		// These two markers carry each group's result to the final decision on args[20].
		short firstActive = 0;
		short secondActive = 0;
		// The index variables name fixed positions; configOutput reads args[15] and args[19] again
		// as its selectors, and configDisplayItems reads args[21] again.
		ushort modeIndex = 2;
		ushort firstErrIndex = 12;
		ushort firstValueIndex = 13;
		ushort firstExtraIndex = 14;
		ushort firstOptionIndex = 15;
		ushort secondErrIndex = 16;
		ushort secondValueIndex = 17;
		ushort secondExtraIndex = 18;
		ushort secondOptionIndex = 19;
		ushort summaryIndex = 20;
		ushort firstCheckIndex = 21;
		ushort secondCheckIndex = 22;
		if (0 == args[firstCheckIndex].IntValue && 0 == args[secondCheckIndex].IntValue)
		{
			// The header entry gets only tiEnabled, while the value entry also gets
			// tiParentEnabled and tiParentVisible.
			args[firstErrIndex].TreeItemFlags |= TTreeItemFlags.tiEnabled;
			args[firstValueIndex].TreeItemFlags |= TTreeItemFlags.tiEnabled;
			args[firstValueIndex].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
			args[firstValueIndex].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
			// Example: args[15] = 1 turns on all three flags of args[14]; any other value, 2
			// included, clears them.
			if (1 == args[firstOptionIndex].IntValue)
			{
				args[firstExtraIndex].TreeItemFlags |= TTreeItemFlags.tiEnabled;
				args[firstExtraIndex].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				args[firstExtraIndex].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
			}
			else
			{
				args[firstExtraIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[firstExtraIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[firstExtraIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
			}
			firstActive = 1;
		}
		else
		{
			// The inactive branch clears every flag the active branch sets, so none of the three
			// survives from an earlier state.
			args[firstErrIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
			args[firstValueIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
			args[firstValueIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
			args[firstValueIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
			args[firstExtraIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
			args[firstExtraIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
			args[firstExtraIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
			firstActive = 0;
		}
		// The second group ignores args[21] and args[22] and depends only on args[2]; its
		// positions are the first group's shifted up by four.
		if (32768 == args[modeIndex].IntValue)
		{
			args[secondErrIndex].TreeItemFlags |= TTreeItemFlags.tiEnabled;
			args[secondValueIndex].TreeItemFlags |= TTreeItemFlags.tiEnabled;
			args[secondValueIndex].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
			args[secondValueIndex].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
			if (1 == args[secondOptionIndex].IntValue)
			{
				args[secondExtraIndex].TreeItemFlags |= TTreeItemFlags.tiEnabled;
				args[secondExtraIndex].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				args[secondExtraIndex].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
			}
			else
			{
				args[secondExtraIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[secondExtraIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[secondExtraIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
			}
			secondActive = 1;
		}
		else
		{
			args[secondErrIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
			args[secondValueIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
			args[secondValueIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
			args[secondValueIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
			args[secondExtraIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
			args[secondExtraIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
			args[secondExtraIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
			secondActive = 0;
		}
		// Example: args[21] = 1 and args[2] = 0 leave both groups inactive, so args[20] is
		// enabled.
		if (firstActive == 0 && secondActive == 0)
		{
			args[summaryIndex].TreeItemFlags |= TTreeItemFlags.tiEnabled;
		}
		else
		{
			args[summaryIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
		}
		return true;
	}

	/// <summary>
	/// Same pair rule as configCodefunc, for args[26] and args[27]: args[2] equal to 32768 makes
	/// args[27] the editable one, and the disabled entry takes the editable entry's value.
	/// </summary>
	public static bool configBinIn(IFunctionArgument[] args, IAppEnvironment env)
	{
		ushort modeIndex = 2;
		ushort inputIndex = 26;
		ushort altInputIndex = 27;
		if (32768 == args[modeIndex].IntValue)
		{
			args[inputIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
			args[inputIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
			args[altInputIndex].TreeItemFlags |= TTreeItemFlags.tiEnabled;
			args[altInputIndex].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
			args[inputIndex].IntValue = args[altInputIndex].IntValue;
		}
		else
		{
			args[inputIndex].TreeItemFlags |= TTreeItemFlags.tiEnabled;
			args[inputIndex].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
			args[altInputIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
			args[altInputIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
			args[altInputIndex].IntValue = args[inputIndex].IntValue;
		}
		return true;
	}

	/// <summary>
	/// Drives three blocks of entries from bits of args[24]: bit 0x01 controls args[28] to args[30]
	/// with args[86], bit 0x10 controls args[31] to args[38] with args[87], and the same bit 0x10
	/// controls args[39] to args[46] with args[88]. Inside the two larger blocks, args[15] and
	/// args[19] pick which of four value entries is editable, and that entry's value picks one of
	/// three follow-up entries. Any exception is shown in a message box and true is still returned.
	/// </summary>
	public static bool configOutput(IFunctionArgument[] args, IAppEnvironment env)
	{
		try
		{
			// Masking with 1 leaves 0 or 1, so the 0 < test is a plain bit check.
			int outputFlag = args[24].IntValue & 1;
			int selector;
			int option;
			if (0 < outputFlag)
			{
				// The headers args[28] and args[86] get all three flags, while args[29] and
				// args[30] only become visible here and get their enabled state from the pair
				// choice below.
				args[28].TreeItemFlags |= TTreeItemFlags.tiEnabled;
				args[28].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				args[28].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				args[30].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				args[29].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				args[86].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				// args[29] and args[30] follow the pair rule: args[2] equal to 32768 makes
				// args[30] editable, and the disabled entry takes its value.
				if (32768 == args[2].IntValue)
				{
					args[29].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[29].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[30].TreeItemFlags |= TTreeItemFlags.tiEnabled;
					args[30].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
					args[29].IntValue = args[30].IntValue;
				}
				else
				{
					args[29].TreeItemFlags |= TTreeItemFlags.tiEnabled;
					args[29].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
					args[30].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[30].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[30].IntValue = args[29].IntValue;
				}
				args[86].TreeItemFlags |= TTreeItemFlags.tiEnabled;
				args[86].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
			}
			else
			{
				// With bit 0x01 clear, all flags on all four entries are cleared, visibility
				// included; values stay unchanged.
				args[28].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[28].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[28].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
				args[29].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[29].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[29].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
				args[30].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[30].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[30].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
				args[86].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[86].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[86].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
			}
			// Example: args[24] = 17 (0x11) opens this block and the one above; args[24] = 1 opens
			// only the one above.
			outputFlag = args[24].IntValue & 0x10;
			if (0 < outputFlag)
			{
				// Only the headers args[31] and args[87] get tiEnabled here; args[32] to args[38]
				// become visible now and get their enabled state from the choices below.
				args[31].TreeItemFlags |= TTreeItemFlags.tiEnabled;
				args[31].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				args[31].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				args[32].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				args[33].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				args[34].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				args[35].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				args[36].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				args[37].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				args[38].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				args[87].TreeItemFlags |= TTreeItemFlags.tiEnabled;
				args[87].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				args[87].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				// (0,0) in args[15] and args[19] selects args[32], (1,0) args[33] and (0,1)
				// args[34]; every other pair, including (1,1) or values above 1, selects args[35].
				selector = args[15].IntValue;
				option = args[19].IntValue;
				if (0 == selector && 0 == option)
				{
					args[32].TreeItemFlags |= TTreeItemFlags.tiEnabled;
					args[32].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
					args[33].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[33].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[34].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[34].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[35].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[35].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					// The three disabled entries take the editable entry's value, so after any
					// branch args[32] to args[35] are equal.
					args[33].IntValue = args[32].IntValue;
					args[34].IntValue = args[32].IntValue;
					args[35].IntValue = args[32].IntValue;
				}
				else if (1 == selector && 0 == option)
				{
					args[33].TreeItemFlags |= TTreeItemFlags.tiEnabled;
					args[33].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
					args[32].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[32].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[34].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[34].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[35].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[35].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[32].IntValue = args[33].IntValue;
					args[34].IntValue = args[33].IntValue;
					args[35].IntValue = args[33].IntValue;
				}
				else if (0 == selector && 1 == option)
				{
					args[34].TreeItemFlags |= TTreeItemFlags.tiEnabled;
					args[34].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
					args[32].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[32].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[33].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[33].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[35].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[35].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[32].IntValue = args[34].IntValue;
					args[33].IntValue = args[34].IntValue;
					args[35].IntValue = args[34].IntValue;
				}
				else
				{
					args[35].TreeItemFlags |= TTreeItemFlags.tiEnabled;
					args[35].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
					args[32].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[32].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[33].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[33].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[34].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[34].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[32].IntValue = args[35].IntValue;
					args[33].IntValue = args[35].IntValue;
					args[34].IntValue = args[35].IntValue;
				}
				// Because of that copy, args[32] now holds the editable entry's value whichever
				// branch ran. It enables args[36] for 0, args[37] for 1, args[38] for 7, and none
				// of them otherwise. Example: args[15] = 1, args[19] = 0 and args[33] = 7 leave
				// only args[38] enabled among the three.
				selector = args[32].IntValue;
				if (0 == selector)
				{
					args[36].TreeItemFlags |= TTreeItemFlags.tiEnabled;
					args[36].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				}
				else
				{
					args[36].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[36].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				}
				if (1 == selector)
				{
					args[37].TreeItemFlags |= TTreeItemFlags.tiEnabled;
					args[37].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				}
				else
				{
					args[37].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[37].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				}
				if (7 == selector)
				{
					args[38].TreeItemFlags |= TTreeItemFlags.tiEnabled;
					args[38].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				}
				else
				{
					args[38].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[38].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				}
			}
			else
			{
				// Closing the block clears all three flags on every entry from args[31] to
				// args[38] and on args[87]; values are kept.
				args[31].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[31].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[31].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
				args[87].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[87].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[87].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
				args[32].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[32].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[32].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
				args[33].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[33].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[33].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
				args[34].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[34].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[34].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
				args[35].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[35].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[35].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
				args[36].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[36].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[36].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
				args[37].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[37].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[37].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
				args[38].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[38].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[38].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
			}
			// args[24] is not changed in between, so this repeats the 0x10 test above and both
			// blocks are always opened or closed together.
			outputFlag = args[24].IntValue & 0x10;
			if (0 < outputFlag)
			{
				// The block from args[39] to args[46] with args[88] repeats the logic above eight
				// positions higher, with the same selectors args[15] and args[19].
				args[39].TreeItemFlags |= TTreeItemFlags.tiEnabled;
				args[39].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				args[39].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				args[40].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				args[41].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				args[42].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				args[43].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				args[44].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				args[45].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				args[46].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				args[88].TreeItemFlags |= TTreeItemFlags.tiEnabled;
				args[88].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				args[88].TreeItemFlags |= TTreeItemFlags.tiParentVisible;
				selector = args[15].IntValue;
				option = args[19].IntValue;
				if (0 == selector && 0 == option)
				{
					args[40].TreeItemFlags |= TTreeItemFlags.tiEnabled;
					args[40].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
					args[41].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[41].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[42].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[42].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[43].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[43].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[41].IntValue = args[40].IntValue;
					args[42].IntValue = args[40].IntValue;
					args[43].IntValue = args[40].IntValue;
				}
				else if (1 == selector && 0 == option)
				{
					args[41].TreeItemFlags |= TTreeItemFlags.tiEnabled;
					args[41].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
					args[40].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[40].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[42].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[42].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[43].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[43].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[40].IntValue = args[41].IntValue;
					args[42].IntValue = args[41].IntValue;
					args[43].IntValue = args[41].IntValue;
				}
				else if (0 == selector && 1 == option)
				{
					args[42].TreeItemFlags |= TTreeItemFlags.tiEnabled;
					args[42].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
					args[40].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[40].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[41].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[41].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[43].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[43].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[40].IntValue = args[42].IntValue;
					args[41].IntValue = args[42].IntValue;
					args[43].IntValue = args[42].IntValue;
				}
				else
				{
					args[43].TreeItemFlags |= TTreeItemFlags.tiEnabled;
					args[43].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
					args[40].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[40].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[41].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[41].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[42].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[42].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					args[40].IntValue = args[43].IntValue;
					args[41].IntValue = args[43].IntValue;
					args[42].IntValue = args[43].IntValue;
				}
				// After the copy, args[40] holds the editable entry's value and selects args[44]
				// for 0, args[45] for 1 or args[46] for 7.
				selector = args[40].IntValue;
				if (0 == selector)
				{
					args[44].TreeItemFlags |= TTreeItemFlags.tiEnabled;
					args[44].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				}
				else
				{
					args[44].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[44].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				}
				if (1 == selector)
				{
					args[45].TreeItemFlags |= TTreeItemFlags.tiEnabled;
					args[45].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				}
				else
				{
					args[45].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[45].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				}
				if (7 == selector)
				{
					args[46].TreeItemFlags |= TTreeItemFlags.tiEnabled;
					args[46].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				}
				else
				{
					args[46].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[46].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				}
			}
			else
			{
				args[39].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[39].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[39].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
				args[88].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[88].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[88].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
				args[40].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[40].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[40].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
				args[41].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[41].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[41].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
				args[42].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[42].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[42].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
				args[43].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[43].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[43].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
				args[44].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[44].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[44].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
				args[45].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[45].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[45].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
				args[46].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[46].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[46].TreeItemFlags &= ~TTreeItemFlags.tiParentVisible;
			}
		}
		catch (Exception ex)
		{
			// Any failure, such as an array too short for index 88, is shown with the exception
			// text and env.VersionInformationName as caption; flags changed before the failure
			// stay changed.
			env.ShowMessage(ex.ToString(), env.VersionInformationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
		}
		return true;
	}

	/// <summary>
	/// Four entries, args[47], args[48], args[84] and args[85], hold the same setting; args[2] and
	/// args[21] choose which one is editable, and the other three copy its value. args[2] 32768
	/// with args[21] 1 picks args[85], 0 with 1 picks args[48], 32768 with 0 picks args[84], and
	/// every other pair picks args[47].
	/// </summary>
	public static bool configDisplayItems(IFunctionArgument[] args, IAppEnvironment env)
	{
		ushort modeIndex = 2;
		ushort optionIndex = 21;
		ushort displayIndex = 47;
		ushort optionDisplayIndex = 48;
		ushort deviceTypeIndex = 58;
		ushort modeDisplayIndex = 84;
		ushort modeOptionDisplayIndex = 85;
		try
		{
			// Only exactly 0 or 32768 in args[2] and 0 or 1 in args[21] reach the first three
			// branches; e.g. args[2] = 5 always ends in the last branch.
			if (32768 == args[modeIndex].IntValue && 1 == args[optionIndex].IntValue)
			{
				args[modeDisplayIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[modeDisplayIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[optionDisplayIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[optionDisplayIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[displayIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[displayIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[modeOptionDisplayIndex].TreeItemFlags |= TTreeItemFlags.tiEnabled;
				args[modeOptionDisplayIndex].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				args[modeDisplayIndex].IntValue = args[modeOptionDisplayIndex].IntValue;
				args[optionDisplayIndex].IntValue = args[modeOptionDisplayIndex].IntValue;
				args[displayIndex].IntValue = args[modeOptionDisplayIndex].IntValue;
			}
			else if (0 == args[modeIndex].IntValue && 1 == args[optionIndex].IntValue)
			{
				args[modeDisplayIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[modeDisplayIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[displayIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[displayIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[modeOptionDisplayIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[modeOptionDisplayIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[optionDisplayIndex].TreeItemFlags |= TTreeItemFlags.tiEnabled;
				args[optionDisplayIndex].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				args[modeDisplayIndex].IntValue = args[optionDisplayIndex].IntValue;
				args[modeOptionDisplayIndex].IntValue = args[optionDisplayIndex].IntValue;
				args[displayIndex].IntValue = args[optionDisplayIndex].IntValue;
			}
			else if (32768 == args[modeIndex].IntValue && 0 == args[optionIndex].IntValue)
			{
				args[displayIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[displayIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[modeOptionDisplayIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[modeOptionDisplayIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[optionDisplayIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[optionDisplayIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[modeDisplayIndex].TreeItemFlags |= TTreeItemFlags.tiEnabled;
				args[modeDisplayIndex].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				args[optionDisplayIndex].IntValue = args[modeDisplayIndex].IntValue;
				args[modeOptionDisplayIndex].IntValue = args[modeDisplayIndex].IntValue;
				args[displayIndex].IntValue = args[modeDisplayIndex].IntValue;
			}
			else
			{
				args[modeOptionDisplayIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[modeOptionDisplayIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[optionDisplayIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[optionDisplayIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[modeDisplayIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[modeDisplayIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[displayIndex].TreeItemFlags |= TTreeItemFlags.tiEnabled;
				args[displayIndex].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				args[optionDisplayIndex].IntValue = args[displayIndex].IntValue;
				args[modeOptionDisplayIndex].IntValue = args[displayIndex].IntValue;
				args[modeDisplayIndex].IntValue = args[displayIndex].IntValue;
			}
			// For type codes 8692 and 8792, the mask 0xFFFFCF0F clears bits 4 to 7 and 12 to 13 of
			// args[85], e.g. 0x30FF becomes 0x000F. It runs after the copying, so the other three
			// entries keep the unmasked value.
			if (8692 == args[deviceTypeIndex].IntValue || 8792 == args[deviceTypeIndex].IntValue)
			{
				uint flags = (uint)args[modeOptionDisplayIndex].IntValue;
				flags &= 0xFFFFCF0Fu;
				args[modeOptionDisplayIndex].IntValue = (int)flags;
			}
		}
		catch (Exception ex)
		{
			env.ShowMessage(ex.ToString(), env.VersionInformationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
		}
		return true;
	}

	/// <summary>
	/// Chooses between args[49] and args[50] by args[2] (32768 picks args[50]) and copies the
	/// editable value into the other entry, then enables args[51] to args[57] from bits 16 to 1024
	/// of that value. Exceptions are shown in a message box and true is returned regardless.
	/// </summary>
	public static bool configAddDiagnose(IFunctionArgument[] args, IAppEnvironment env)
	{
		ushort modeIndex = 2;
		ushort diagIndex = 49;
		ushort altDiagIndex = 50;
		ushort firstItemIndex = 51;
		ushort specialItemIndex = 56;
		ushort lastItemIndex = 57;
		// diagBits[i] belongs to args[51 + i]: args[51] follows 16, args[56] follows 512 and
		// args[57] follows 1024.
		int[] diagBits = new int[7] { 16, 32, 64, 128, 256, 512, 1024 };
		try
		{
			int diagValue;
			// diagValue is read from the entry that stays editable, which after the copy equals
			// both entries.
			if (32768 == args[modeIndex].IntValue)
			{
				args[diagIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[diagIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[altDiagIndex].TreeItemFlags |= TTreeItemFlags.tiEnabled;
				args[altDiagIndex].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				args[diagIndex].IntValue = args[altDiagIndex].IntValue;
				diagValue = args[altDiagIndex].IntValue;
			}
			else
			{
				args[diagIndex].TreeItemFlags |= TTreeItemFlags.tiEnabled;
				args[diagIndex].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				args[altDiagIndex].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
				args[altDiagIndex].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				args[altDiagIndex].IntValue = args[diagIndex].IntValue;
				diagValue = args[diagIndex].IntValue;
			}
			for (ushort index = firstItemIndex; index <= lastItemIndex; index++)
			{
				// Example: diagValue 48 (16 + 32) enables args[51] and args[52] and disables
				// args[53] to args[57].
				if (0 < (diagValue & diagBits[index - firstItemIndex]))
				{
					// args[56] is the exception: its bit enables it only when args[2] is 32768;
					// otherwise it is disabled even with the bit set.
					if (specialItemIndex == index && 32768 != args[modeIndex].IntValue)
					{
						args[index].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
						args[index].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
					}
					else
					{
						args[index].TreeItemFlags |= TTreeItemFlags.tiEnabled;
						args[index].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
					}
				}
				else
				{
					args[index].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[index].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				}
			}
		}
		catch (Exception ex)
		{
			env.ShowMessage(ex.ToString(), env.VersionInformationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
		}
		return true;
	}

	/// <summary>
	/// Enables args[63] to args[80] from the bits of args[1], one table entry per argument, so
	/// args[63] follows 128 and args[80] follows 268435456. A clear bit disables the entry; errors
	/// are shown in a message box and true is returned.
	/// </summary>
	public static bool configDeviceMenu(IFunctionArgument[] args, IAppEnvironment env)
	{
		int[] menuBits = new int[18]
		{
			128, 256, 512, 1024, 2048, 4096, 8192, 16384, 32768, 65536,
			131072, 262144, 524288, 1048576, 8388608, 16777216, 33554432, 268435456
		};
		short firstIndex = 63;
		short count = 18;
		try
		{
			int menu = args[1].IntValue;
			// Example: args[1] = 32768 + 65536 enables only args[71] and args[72], the ninth and
			// tenth table entries.
			for (short index = firstIndex; index < firstIndex + count; index++)
			{
				if (0 < (menu & menuBits[index - firstIndex]))
				{
					args[index].TreeItemFlags |= TTreeItemFlags.tiEnabled;
					args[index].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
				}
				else
				{
					args[index].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
					args[index].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
				}
			}
		}
		catch (Exception ex)
		{
			env.ShowMessage(ex.ToString(), env.VersionInformationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
		}
		return true;
	}

	/// <summary>
	/// Converts between a total in seconds (args[1], a double) and minutes, hours and days in
	/// args[2], args[3] and args[4]. args[0] equal to 0 splits the total, and any other value joins
	/// the parts. Leftover seconds below a full minute are dropped when splitting.
	/// </summary>
	public static bool convertServiceTime(IFunctionArgument[] args, IAppEnvironment env)
	{
		if (args != null)
		{
			if (args[0].IntValue == 0)
			{
				// The cast truncates the double to whole seconds.
				uint seconds = (uint)args[1].DoubleValue;
				// Example: 90061 s gives 1 day (86400), the remaining 3661 s give 1 hour, the
				// remaining 61 s give 1 minute, and the last 1 s is lost.
				ushort days = (ushort)(seconds / 86400u);
				ushort hours = (ushort)(seconds % 86400u / 3600u);
				ushort minutes = (ushort)(seconds % 86400u % 3600u / 60u);
				args[2].IntValue = minutes;
				args[3].IntValue = hours;
				args[4].IntValue = days;
			}
			else
			{
				// Each part is cut to 16 bits by the ushort cast before the parts are recombined.
				ushort minutes = (ushort)args[2].IntValue;
				ushort hours = (ushort)args[3].IntValue;
				ushort days = (ushort)args[4].IntValue;
				// Example: 1 day, 1 hour and 1 minute give 86400 + 3600 + 60 = 90060, so a split
				// followed by a join loses only the leftover seconds.
				uint value = days * 86400u + hours * 3600u + minutes * 60u;
				args[1].DoubleValue = value;
			}
		}
		return true;
	}

	/// <summary>
	/// Chooses by args[0] and, depending on a condition on args[2], sets one or two value entries
	/// to 0 and clears bits in the mask in args[3]. The bits it clears (1048576, 2048, 524288,
	/// 33554432 and 268435456) are all entries of configDeviceMenu's bit table. args[0] values
	/// outside 1 to 4 change nothing, and exceptions are shown in a message box.
	/// </summary>
	public static bool adaptToCurrentDeviceOptions(IFunctionArgument[] args, IAppEnvironment env)
	{
		uint flags = 0u;
		try
		{
			switch (args[0].IntValue)
			{
			case 1:
			{
				// Case 1: with args[2] zero, args[4] becomes 0 and bit 0x00100000 (1048576) is
				// cleared in args[3]; a non-zero args[2] leaves everything untouched.
				if (args[2].IntValue != 0)
				{
					break;
				}
				args[4].IntValue = 0;
				flags = (uint)args[3].IntValue;
				flags &= 0xFFEFFFFFu;
				args[3].IntValue = (int)flags;
				break;
			}
			case 2:
			{
				// Case 2: args[2] equal to 1 clears args[5] and bit 0x800 (2048) of args[3]; for
				// type codes 8692 and 8693 in args[1] it also clears args[6] and bit 0x80000
				// (524288). Any other args[2] clears only args[7].
				if (1 == args[2].IntValue)
				{
					args[5].IntValue = 0;
					if (8692 == args[1].IntValue || 8693 == args[1].IntValue)
					{
						args[6].IntValue = 0;
					}
					// Both masks are applied to the same local copy and written back once; e.g.
					// 0x80800 becomes 0 for code 8692 but 0x80000 for other codes.
					flags = (uint)args[3].IntValue;
					flags &= 0xFFFFF7FFu;
					if (8692 == args[1].IntValue || 8693 == args[1].IntValue)
					{
						flags &= 0xFFF7FFFFu;
					}
					args[3].IntValue = (int)flags;
				}
				else
				{
					args[7].IntValue = 0;
				}
				break;
			}
			case 3:
			{
				// Case 3 tests bit 0x20 of args[2]; when it is clear, args[8] becomes 0 and bit
				// 0x02000000 (33554432) is cleared in args[3].
				int optionBit = args[2].IntValue & 0x20;
				if (optionBit == 0)
				{
					args[8].IntValue = 0;
					flags = (uint)args[3].IntValue;
					flags &= 0xFDFFFFFFu;
					args[3].IntValue = (int)flags;
				}
				break;
			}
			case 4:
			{
				// Case 4 tests bit 0x01 of args[2]; when it is clear, args[9] becomes 0 and bit
				// 0x10000000 (268435456) is cleared in args[3].
				int optionBit = args[2].IntValue & 1;
				if (optionBit == 0)
				{
					args[9].IntValue = 0;
					flags = (uint)args[3].IntValue;
					flags &= 0xEFFFFFFFu;
					args[3].IntValue = (int)flags;
				}
				break;
			}
			}
		}
		catch (Exception ex)
		{
			env.ShowMessage(ex.ToString(), env.VersionInformationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
		}
		return true;
	}

	/// <summary>
	/// Copies bits 0 to 6 and 29 to 31 of args[0] into args[1] by OR, and leaves bits 7 to 28 of
	/// args[1] as they were.
	/// </summary>
	public static bool setDeviceMenuBeyondAddfunc(IFunctionArgument[] args, IAppEnvironment env)
	{
		uint flags = 0u;
		try
		{
			flags = (uint)args[0].IntValue;
			// 0xE000007F keeps exactly those bits; bits 7 to 28 span 128 to 268435456, the range
			// the menu bit tables use. Example: args[0] = 0x800000FF adds 0x8000007F to args[1].
			flags &= 0xE000007Fu;
			// OR only sets bits, so a bit already set in args[1] is never cleared here.
			args[1].IntValue |= (int)flags;
		}
		catch (Exception ex)
		{
			env.ShowMessage(ex.ToString(), env.VersionInformationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
		}
		return true;
	}

	/// <summary>
	/// Sets limits according to the mode in args[0]: args[2] and args[3] bound args[1], args[4] and
	/// args[5] bound args[8] and args[9], and args[6] gets a per-mode value. In modes 2 and 3 the
	/// current values are also pulled inside those limits; mode 1 and every unknown mode only set
	/// the limits.
	/// </summary>
	public static bool setVariableRanges(IFunctionArgument[] args, IAppEnvironment env)
	{
		if (1 == args[0].IntValue)
		{
			args[2].IntValue = 0;
			args[3].IntValue = 21;
			args[6].IntValue = 3;
			args[4].IntValue = -9999;
			args[5].IntValue = 9999;
		}
		else if (2 == args[0].IntValue)
		{
			args[2].IntValue = 0;
			args[3].IntValue = 10;
			// Only values above 10 are reset; args[1] is not checked against the lower limit 0.
			if (10 < args[1].IntValue)
			{
				args[1].IntValue = 0;
			}
			args[6].IntValue = 3;
			args[4].IntValue = 0;
			args[5].IntValue = 9999;
			// This mode enforces only the lower limit: args[8] and args[9] are not checked against
			// 9999.
			if (args[8].IntValue < 0)
			{
				args[8].IntValue = 0;
			}
			// A negative args[9] goes to 0, or to 1000 when args[8] is already 0, so the
			// correction does not make the two values equal.
			if (args[9].IntValue < 0)
			{
				if (args[8].IntValue != 0)
				{
					args[9].IntValue = 0;
				}
				else
				{
					args[9].IntValue = 1000;
				}
			}
		}
		else if (3 == args[0].IntValue)
		{
			args[2].IntValue = 11;
			args[3].IntValue = 12;
			// Values outside 11 to 12 are replaced by 11.
			if (args[1].IntValue < 11 || 12 < args[1].IntValue)
			{
				args[1].IntValue = 11;
			}
			args[6].IntValue = 1;
			// An args[7] above 1 becomes 1; negative values are kept and then take the wider range
			// in the else branch.
			if (1 < args[7].IntValue)
			{
				args[7].IntValue = 1;
			}
			// args[7] = 0 selects the limits -200 to 800, and any other value selects -2000 to
			// 8000.
			if (args[7].IntValue == 0)
			{
				args[4].IntValue = -200;
				args[5].IntValue = 800;
				if (args[8].IntValue < -200)
				{
					args[8].IntValue = -200;
				}
				if (800 < args[8].IntValue)
				{
					args[8].IntValue = 800;
				}
				// An args[9] below the limit goes to the lower limit unless args[8] already sits
				// there, in which case it goes to the upper limit; the upper side mirrors this.
				// Example: args[8] = -500 is first raised to -200, so an args[9] of -300 then
				// moves to 800.
				if (args[9].IntValue < -200)
				{
					if (-200 != args[8].IntValue)
					{
						args[9].IntValue = -200;
					}
					else
					{
						args[9].IntValue = 800;
					}
				}
				if (800 < args[9].IntValue)
				{
					if (800 != args[8].IntValue)
					{
						args[9].IntValue = 800;
					}
					else
					{
						args[9].IntValue = -200;
					}
				}
			}
			else
			{
				// Same clamping rule with ten times the limits.
				args[4].IntValue = -2000;
				args[5].IntValue = 8000;
				if (args[8].IntValue < -2000)
				{
					args[8].IntValue = -2000;
				}
				if (8000 < args[8].IntValue)
				{
					args[8].IntValue = 8000;
				}
				if (args[9].IntValue < -2000)
				{
					if (-2000 != args[8].IntValue)
					{
						args[9].IntValue = -2000;
					}
					else
					{
						args[9].IntValue = 8000;
					}
				}
				if (8000 < args[9].IntValue)
				{
					if (8000 != args[8].IntValue)
					{
						args[9].IntValue = 8000;
					}
					else
					{
						args[9].IntValue = -2000;
					}
				}
			}
		}
		else
		{
			args[2].IntValue = 0;
			args[3].IntValue = 21;
			args[6].IntValue = 3;
			args[4].IntValue = -9999;
			args[5].IntValue = 9999;
		}
		return true;
	}

	/// <summary>
	/// Scales args[1] by 10 to the power args[2] and formats it with that many decimals, using the
	/// invariant culture so the separator is always a dot. A non-zero args[0] divides and zero
	/// multiplies. Decimal counts outside 0 to 3 fall back to no scaling and a whole-number format.
	/// </summary>
	public static string ConvertDp(IFunctionArgument[] args, IAppEnvironment env)
	{
		int decimals = args[2].IntValue;
		short factor = 1;
		string format = "0.000";
		switch (decimals)
		{
		case 0:
			format = "0";
			factor = 1;
			break;
		case 1:
			format = "0.0";
			factor = 10;
			break;
		case 2:
			format = "0.00";
			factor = 100;
			break;
		case 3:
			format = "0.000";
			factor = 1000;
			break;
		default:
			format = "0";
			factor = 1;
			break;
		}
		// Example: args[2] = 2, args[1] = 1234 and args[0] = 1 give 12.34 and "12.34"; args[0] = 0
		// with args[1] = 1.5 gives 150 and "150.00".
		if (args[0].IntValue != 0)
		{
			return (args[1].DoubleValue / factor).ToString(format, CultureInfo.InvariantCulture);
		}
		return (args[1].DoubleValue * factor).ToString(format, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Builds a comma-separated list of ranges from the low 14 bits of args[0], where each set bit
	/// k adds the text for rangeValues[k], then makes sure args[4] does not hold the value of a
	/// clear bit. Returns the list.
	/// </summary>
	public static string convertRange(IFunctionArgument[] args, IAppEnvironment env)
	{
		int bit = 0;
		string ranges = "";
		ushort invalid = 0;
		ushort firstSet = 0;
		ushort index = 0;
		// rangeValues and rangeTexts run in parallel: the text at position k is the value at k
		// written as a single-value range.
		ushort[] rangeValues = new ushort[14]
		{
			0, 2, 24, 12, 5, 7, 27, 10, 15, 14,
			4, 21, 22, 23
		};
		string[] rangeTexts = new string[14]
		{
			"0..0", "2..2", "24..24", "12..12", "5..5", "7..7", "27..27", "10..10", "15..15", "14..14",
			"4..4", "21..21", "22..22", "23..23"
		};
		while (index < 14)
		{
			// Example: args[0] = 5 (bits 0 and 2) gives "0..0,24..24"; bits above 13 are ignored.
			bit = args[0].IntValue & (1 << index);
			if (bit != 0)
			{
				if ("" != ranges)
				{
					ranges += ",";
				}
				ranges += rangeTexts[index];
			}
			index++;
		}
		// With none of bits 0 to 13 set, the list falls back to "0..0" and args[0] to args[3] are
		// all set to 1, so bit 0 counts as set in the second pass.
		if ("" == ranges)
		{
			ranges = "0..0";
			args[0].IntValue = 1;
			args[1].IntValue = 1;
			args[2].IntValue = 1;
			args[3].IntValue = 1;
		}
		index = 0;
		while (index < 14)
		{
			bit = args[0].IntValue & (1 << index);
			// firstSet holds the lowest set bit plus one, so 0 means none was found yet; after the
			// fallback above, bit 0 or a higher bit is always set, so firstSet is at least 1 when
			// it is used.
			if (bit != 0 && firstSet == 0)
			{
				firstSet = (ushort)(index + 1);
			}
			// invalid is set when args[4] equals the value of a clear bit; a value that is not in
			// the table never sets it.
			if (bit == 0 && args[4].IntValue == rangeValues[index])
			{
				invalid = 1;
			}
			index++;
		}
		if (1 == invalid)
		{
			// Example: args[0] = 5 and args[4] = 2 (bit 1 clear) move args[4] to rangeValues[0] =
			// 0.
			args[4].IntValue = rangeValues[firstSet - 1];
		}
		return ranges;
	}

	/// <summary>
	/// Normalizes args[0] into args[1]: 0 stays 0, and any non-zero value, negative ones included,
	/// becomes 1.
	/// </summary>
	public static bool resetCheckMfi(IFunctionArgument[] args, IAppEnvironment env)
	{
		if (args[0].IntValue == 0)
		{
			args[1].IntValue = 0;
		}
		else
		{
			args[1].IntValue = 1;
		}
		return true;
	}

	/// <summary>
	/// Enables args[82] and args[83] only while args[81] is exactly 2; any other value clears both
	/// flags on both entries.
	/// </summary>
	public static bool configPcontrol(IFunctionArgument[] args, IAppEnvironment env)
	{
		if (2 == args[81].IntValue)
		{
			args[82].TreeItemFlags |= TTreeItemFlags.tiEnabled;
			args[82].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
			args[83].TreeItemFlags |= TTreeItemFlags.tiEnabled;
			args[83].TreeItemFlags |= TTreeItemFlags.tiParentEnabled;
		}
		else
		{
			args[82].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
			args[82].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
			args[83].TreeItemFlags &= ~TTreeItemFlags.tiEnabled;
			args[83].TreeItemFlags &= ~TTreeItemFlags.tiParentEnabled;
		}
		return true;
	}

	/// <summary>
	/// When args[0] is 1, sets args[1] to 0 and clears bit 0x8000 (32768) in args[2]; any other
	/// args[0] changes nothing, and true is always returned.
	/// </summary>
	public static bool dependencyPossensor_pco(IFunctionArgument[] args, IAppEnvironment env)
	{
		if (1 == args[0].IntValue)
		{
			args[1].IntValue = 0;
			uint flags = (uint)args[2].IntValue;
			// Example: args[2] = 0x8001 becomes 0x0001.
			flags &= 0xFFFF7FFFu;
			args[2].IntValue = (int)flags;
		}
		return true;
	}
}
