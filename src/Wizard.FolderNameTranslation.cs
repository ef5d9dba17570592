/*
 * Maps a mail folder name from one interface language to the same standard folder in the same
 * language, using suffix tests against localized strings from StringTable. One private method on
 * the Wizard form does all the work, and the shared languageIndex field picks which of eight
 * parallel blocks runs. Each block runs two passes in a fixed order. The first pass rewrites the
 * caller's folderName, through ref, to a language-neutral key. The second pass looks that key up
 * again and returns the localized name for it, or an empty string when no key matches.
 */
using Aspose.Email.Mapi;
using System;
using System.Windows.Forms;
using Aspose.Email.Mail;
using System.Collections.Concurrent;
using System.IO.Compression;
using Microsoft.Win32;

namespace QuadeRio
{
	public partial class Wizard : Form
	{
		/// <summary>
		/// Takes folderName by ref because the first pass may overwrite it with a neutral key, and
		/// the caller sees that change after the call. The return value is the localized name for
		/// the selected language. An empty string comes back if languageIndex is outside 1 to 8 or
		/// no suffix in the active block matches. A null folderName throws on the first EndsWith
		/// call whenever languageIndex is between 1 and 8.
		/// </summary>
		private string TranslateFolderName(ref string folderName)
		{
			// Stays empty unless a second-pass branch matches, so callers must treat an empty
			// result as "not a recognized standard folder".
			string result = string.Empty;
			// languageIndex is read only here and in the else-if chain below; any value with no
			// block leaves both folderName and the result untouched.
			if (languageIndex == 1)
			{
				// First pass, localized to neutral. EndsWith(string) on .NET Framework is
				// case-sensitive and culture-sensitive, and the else-if chain stops at the first
				// suffix that matches, so the order of branches decides which folder wins when two
				// names share a suffix.
				if (folderName.EndsWith(StringTable.Get(27921)))
				{
					// Replaces the whole name, not just the matched suffix, so any leading path or
					// prefix on folderName is dropped before the second pass and is lost to the
					// caller as well.
					folderName = StringTable.Get(28938);
				}
				else if (folderName.EndsWith(StringTable.Get(27956)))
				{
					folderName = StringTable.Get(28965);
				}
				else if (folderName.EndsWith(StringTable.Get(27977)))
				{
					folderName = StringTable.Get(28976);
				}
				else if (folderName.EndsWith(StringTable.Get(28000)))
				{
					folderName = StringTable.Get(28989);
				}
				else if (folderName.EndsWith(StringTable.Get(28019)))
				{
					folderName = StringTable.Get(29002);
				}
				else if (folderName.EndsWith(StringTable.Get(28063)))
				{
					folderName = StringTable.Get(391);
				}
				else if (folderName.EndsWith(StringTable.Get(28050)))
				{
					folderName = StringTable.Get(238);
				}
				else if (folderName.EndsWith(StringTable.Get(29023)))
				{
					folderName = StringTable.Get(29034);
				}
				else if (folderName.EndsWith(StringTable.Get(29045)))
				{
					folderName = StringTable.Get(1106);
				}
				// Second pass, neutral to localized. It runs even when the first pass matched
				// nothing, so a folderName that already ends with a neutral key is translated
				// directly. Only the folder name is lowercased here, not the table entry, so
				// letter case is ignored only on the name's side of the test.
				if (folderName.ToLower().EndsWith(StringTable.Get(28938)))
				{
					// Trace for block 1: a name ending with entry 27921 becomes entry 28938 in the
					// first pass, and the second pass matches 28938 and returns 27921. Each slot
					// round-trips to the string it came from.
					result = StringTable.Get(27921);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28965)))
				{
					result = StringTable.Get(27956);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28976)))
				{
					result = StringTable.Get(27977);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28989)))
				{
					result = StringTable.Get(28000);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(29002)) || folderName.ToLower().EndsWith(StringTable.Get(29062)))
				{
					result = StringTable.Get(28019);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(391)))
				{
					result = StringTable.Get(28063);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(238)))
				{
					result = StringTable.Get(28050);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(29034)))
				{
					result = StringTable.Get(29023);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(1106)))
				{
					result = StringTable.Get(29045);
				}
			}
			else if (languageIndex == 2)
			{
				// Block 2 repeats the same two passes with its own localized entries. The neutral
				// keys (28938, 28965, 28976, 28989, 29002, 391, 238, 29034, 1106) are the same in
				// every block, and only the localized side changes.
				if (folderName.EndsWith(StringTable.Get(28094)))
				{
					folderName = StringTable.Get(28938);
				}
				else if (folderName.EndsWith(StringTable.Get(28131)))
				{
					folderName = StringTable.Get(28965);
				}
				else if (folderName.EndsWith(StringTable.Get(28168)))
				{
					folderName = StringTable.Get(28976);
				}
				else if (folderName.EndsWith(StringTable.Get(28195)))
				{
					folderName = StringTable.Get(28989);
				}
				else if (folderName.EndsWith(StringTable.Get(29071)))
				{
					folderName = StringTable.Get(29002);
				}
				else if (folderName.EndsWith(StringTable.Get(28237)))
				{
					folderName = StringTable.Get(391);
				}
				else if (folderName.EndsWith(StringTable.Get(28216)))
				{
					folderName = StringTable.Get(238);
				}
				else if (folderName.EndsWith(StringTable.Get(29104)))
				{
					folderName = StringTable.Get(29034);
				}
				else if (folderName.EndsWith(StringTable.Get(29117)))
				{
					folderName = StringTable.Get(1106);
				}
				// Trace for block 2: a name ending with 28131 becomes 28965, then this chain skips
				// the first branch, matches 28965 in the second and returns 28131.
				if (folderName.ToLower().EndsWith(StringTable.Get(28938)))
				{
					result = StringTable.Get(28094);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28965)))
				{
					result = StringTable.Get(28131);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28976)))
				{
					result = StringTable.Get(28168);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28989)))
				{
					result = StringTable.Get(28195);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(29002)) || folderName.ToLower().EndsWith(StringTable.Get(29062)))
				{
					result = StringTable.Get(29071);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(391)))
				{
					result = StringTable.Get(28237);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(238)))
				{
					result = StringTable.Get(28216);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(29034)))
				{
					result = StringTable.Get(29104);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(1106)))
				{
					result = StringTable.Get(29117);
				}
			}
			else if (languageIndex == 3)
			{
				// Block 3 uses 28352 as its localized entry for the neutral key 238. Blocks 5 and
				// 6 reuse that same entry for the same slot.
				if (folderName.EndsWith(StringTable.Get(29128)))
				{
					folderName = StringTable.Get(28938);
				}
				else if (folderName.EndsWith(StringTable.Get(28289)))
				{
					folderName = StringTable.Get(28965);
				}
				else if (folderName.EndsWith(StringTable.Get(28312)))
				{
					folderName = StringTable.Get(28976);
				}
				else if (folderName.EndsWith(StringTable.Get(28335)))
				{
					folderName = StringTable.Get(28989);
				}
				else if (folderName.EndsWith(StringTable.Get(29165)))
				{
					folderName = StringTable.Get(29002);
				}
				else if (folderName.EndsWith(StringTable.Get(28369)))
				{
					folderName = StringTable.Get(391);
				}
				else if (folderName.EndsWith(StringTable.Get(28352)))
				{
					folderName = StringTable.Get(238);
				}
				else if (folderName.EndsWith(StringTable.Get(29202)))
				{
					folderName = StringTable.Get(29034);
				}
				else if (folderName.EndsWith(StringTable.Get(29219)))
				{
					folderName = StringTable.Get(1106);
				}
				// Reverse lookup for block 3. The branch order mirrors the first pass, so each
				// neutral key written above is caught by exactly one branch here.
				if (folderName.ToLower().EndsWith(StringTable.Get(28938)))
				{
					result = StringTable.Get(29128);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28965)))
				{
					result = StringTable.Get(28289);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28976)))
				{
					result = StringTable.Get(28312);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28989)))
				{
					result = StringTable.Get(28335);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(29002)) || folderName.ToLower().EndsWith(StringTable.Get(29062)))
				{
					result = StringTable.Get(29165);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(391)))
				{
					result = StringTable.Get(28369);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(238)))
				{
					result = StringTable.Get(28352);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(29034)))
				{
					result = StringTable.Get(29202);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(1106)))
				{
					result = StringTable.Get(29219);
				}
			}
			else if (languageIndex == 4)
			{
				// Block 4 uses 28516 for the neutral key 238, an entry it shares with block 7.
				if (folderName.EndsWith(StringTable.Get(28386)))
				{
					folderName = StringTable.Get(28938);
				}
				else if (folderName.EndsWith(StringTable.Get(28427)))
				{
					folderName = StringTable.Get(28965);
				}
				else if (folderName.EndsWith(StringTable.Get(28464)))
				{
					folderName = StringTable.Get(28976);
				}
				else if (folderName.EndsWith(StringTable.Get(28499)))
				{
					folderName = StringTable.Get(28989);
				}
				else if (folderName.EndsWith(StringTable.Get(29234)))
				{
					folderName = StringTable.Get(29002);
				}
				else if (folderName.EndsWith(StringTable.Get(28537)))
				{
					folderName = StringTable.Get(391);
				}
				else if (folderName.EndsWith(StringTable.Get(28516)))
				{
					folderName = StringTable.Get(238);
				}
				else if (folderName.EndsWith(StringTable.Get(29271)))
				{
					folderName = StringTable.Get(29034);
				}
				else if (folderName.EndsWith(StringTable.Get(29284)))
				{
					folderName = StringTable.Get(1106);
				}
				// Reverse lookup for block 4. The 29002 slot again also accepts 29062 and returns
				// 29234 for either.
				if (folderName.ToLower().EndsWith(StringTable.Get(28938)))
				{
					result = StringTable.Get(28386);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28965)))
				{
					result = StringTable.Get(28427);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28976)))
				{
					result = StringTable.Get(28464);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28989)))
				{
					result = StringTable.Get(28499);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(29002)) || folderName.ToLower().EndsWith(StringTable.Get(29062)))
				{
					result = StringTable.Get(29234);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(391)))
				{
					result = StringTable.Get(28537);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(238)))
				{
					result = StringTable.Get(28516);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(29034)))
				{
					result = StringTable.Get(29271);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(1106)))
				{
					result = StringTable.Get(29284);
				}
			}
			else if (languageIndex == 5)
			{
				// Block 5 reuses entry 28352 from block 3 for the 238 slot, and its entry 28618
				// for the 391 slot is shared with block 6. A name ending with either one maps to
				// the same neutral key in all blocks that share it.
				if (folderName.EndsWith(StringTable.Get(28556)))
				{
					folderName = StringTable.Get(28938);
				}
				else if (folderName.EndsWith(StringTable.Get(28579)))
				{
					folderName = StringTable.Get(28965);
				}
				else if (folderName.EndsWith(StringTable.Get(28592)))
				{
					folderName = StringTable.Get(28976);
				}
				else if (folderName.EndsWith(StringTable.Get(28605)))
				{
					folderName = StringTable.Get(28989);
				}
				else if (folderName.EndsWith(StringTable.Get(29295)))
				{
					folderName = StringTable.Get(29002);
				}
				else if (folderName.EndsWith(StringTable.Get(28618)))
				{
					folderName = StringTable.Get(391);
				}
				else if (folderName.EndsWith(StringTable.Get(28352)))
				{
					folderName = StringTable.Get(238);
				}
				else if (folderName.EndsWith(StringTable.Get(29310)))
				{
					folderName = StringTable.Get(29034);
				}
				else if (folderName.EndsWith(StringTable.Get(29329)))
				{
					folderName = StringTable.Get(1106);
				}
				// Reverse lookup for block 5. Because the localized entries for the 391 and 238
				// slots are shared, the result for those two slots is the same string that blocks
				// 6 and 3 return.
				if (folderName.ToLower().EndsWith(StringTable.Get(28938)))
				{
					result = StringTable.Get(28556);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28965)))
				{
					result = StringTable.Get(28579);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28976)))
				{
					result = StringTable.Get(28592);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28989)))
				{
					result = StringTable.Get(28605);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(29002)) || folderName.ToLower().EndsWith(StringTable.Get(29062)))
				{
					result = StringTable.Get(29295);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(391)))
				{
					result = StringTable.Get(28618);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(238)))
				{
					result = StringTable.Get(28352);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(29034)))
				{
					result = StringTable.Get(29310);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(1106)))
				{
					result = StringTable.Get(29329);
				}
			}
			else if (languageIndex == 6)
			{
				// Block 6 shares both 28618 (slot 391) and 28352 (slot 238) with block 5. For
				// those two folders the first pass behaves identically whichever of the two
				// languages is selected.
				if (folderName.EndsWith(StringTable.Get(28637)))
				{
					folderName = StringTable.Get(28938);
				}
				else if (folderName.EndsWith(StringTable.Get(28674)))
				{
					folderName = StringTable.Get(28965);
				}
				else if (folderName.EndsWith(StringTable.Get(28689)))
				{
					folderName = StringTable.Get(28976);
				}
				else if (folderName.EndsWith(StringTable.Get(28702)))
				{
					folderName = StringTable.Get(28989);
				}
				else if (folderName.EndsWith(StringTable.Get(29354)))
				{
					folderName = StringTable.Get(29002);
				}
				else if (folderName.EndsWith(StringTable.Get(28618)))
				{
					folderName = StringTable.Get(391);
				}
				else if (folderName.EndsWith(StringTable.Get(28352)))
				{
					folderName = StringTable.Get(238);
				}
				else if (folderName.EndsWith(StringTable.Get(29387)))
				{
					folderName = StringTable.Get(29034);
				}
				else if (folderName.EndsWith(StringTable.Get(29404)))
				{
					folderName = StringTable.Get(1106);
				}
				// Reverse lookup for block 6. Trace: a folderName that was already the neutral key
				// 391 skips every first-pass branch, reaches this chain unchanged, and comes back
				// as 28618.
				if (folderName.ToLower().EndsWith(StringTable.Get(28938)))
				{
					result = StringTable.Get(28637);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28965)))
				{
					result = StringTable.Get(28674);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28976)))
				{
					result = StringTable.Get(28689);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28989)))
				{
					result = StringTable.Get(28702);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(29002)) || folderName.ToLower().EndsWith(StringTable.Get(29062)))
				{
					result = StringTable.Get(29354);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(391)))
				{
					result = StringTable.Get(28618);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(238)))
				{
					result = StringTable.Get(28352);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(29034)))
				{
					result = StringTable.Get(29387);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(1106)))
				{
					result = StringTable.Get(29404);
				}
			}
			else if (languageIndex == 7)
			{
				// Block 7 shares entry 28516 for the 238 slot with block 4. All its other
				// localized entries are its own.
				if (folderName.EndsWith(StringTable.Get(28713)))
				{
					folderName = StringTable.Get(28938);
				}
				else if (folderName.EndsWith(StringTable.Get(28728)))
				{
					folderName = StringTable.Get(28965);
				}
				else if (folderName.EndsWith(StringTable.Get(28759)))
				{
					folderName = StringTable.Get(28976);
				}
				else if (folderName.EndsWith(StringTable.Get(28790)))
				{
					folderName = StringTable.Get(28989);
				}
				else if (folderName.EndsWith(StringTable.Get(29419)))
				{
					folderName = StringTable.Get(29002);
				}
				else if (folderName.EndsWith(StringTable.Get(28801)))
				{
					folderName = StringTable.Get(391);
				}
				else if (folderName.EndsWith(StringTable.Get(28516)))
				{
					folderName = StringTable.Get(238);
				}
				else if (folderName.EndsWith(StringTable.Get(29446)))
				{
					folderName = StringTable.Get(29034);
				}
				else if (folderName.EndsWith(StringTable.Get(29463)))
				{
					folderName = StringTable.Get(1106);
				}
				// Reverse lookup for block 7. As in every block, only the first matching branch
				// sets result, so a name ending with two neutral keys resolves to whichever key is
				// tested first.
				if (folderName.ToLower().EndsWith(StringTable.Get(28938)))
				{
					result = StringTable.Get(28713);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28965)))
				{
					result = StringTable.Get(28728);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28976)))
				{
					result = StringTable.Get(28759);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28989)))
				{
					result = StringTable.Get(28790);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(29002)) || folderName.ToLower().EndsWith(StringTable.Get(29062)))
				{
					result = StringTable.Get(29419);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(391)))
				{
					result = StringTable.Get(28801);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(238)))
				{
					result = StringTable.Get(28516);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(29034)))
				{
					result = StringTable.Get(29446);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(1106)))
				{
					result = StringTable.Get(29463);
				}
			}
			else if (languageIndex == 8)
			{
				// Block 8, the last language. Any languageIndex above 8 falls past this block and
				// returns the empty default.
				if (folderName.EndsWith(StringTable.Get(28818)))
				{
					folderName = StringTable.Get(28938);
				}
				else if (folderName.EndsWith(StringTable.Get(28837)))
				{
					folderName = StringTable.Get(28965);
				}
				else if (folderName.EndsWith(StringTable.Get(28856)))
				{
					folderName = StringTable.Get(28976);
				}
				else if (folderName.EndsWith(StringTable.Get(28873)))
				{
					folderName = StringTable.Get(28989);
				}
				else if (folderName.EndsWith(StringTable.Get(29472)))
				{
					folderName = StringTable.Get(29002);
				}
				else if (folderName.EndsWith(StringTable.Get(28913)))
				{
					folderName = StringTable.Get(391);
				}
				else if (folderName.EndsWith(StringTable.Get(28894)))
				{
					folderName = StringTable.Get(238);
				}
				else if (folderName.EndsWith(StringTable.Get(29491)))
				{
					folderName = StringTable.Get(29034);
				}
				else if (folderName.EndsWith(StringTable.Get(29508)))
				{
					folderName = StringTable.Get(1106);
				}
				// Reverse lookup for block 8. If the first pass did not match and the name ends
				// with no neutral key either, result stays empty while folderName keeps its
				// original value.
				if (folderName.ToLower().EndsWith(StringTable.Get(28938)))
				{
					result = StringTable.Get(28818);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28965)))
				{
					result = StringTable.Get(28837);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28976)))
				{
					result = StringTable.Get(28856);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(28989)))
				{
					result = StringTable.Get(28873);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(29002)) || folderName.ToLower().EndsWith(StringTable.Get(29062)))
				{
					result = StringTable.Get(29472);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(391)))
				{
					result = StringTable.Get(28913);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(238)))
				{
					result = StringTable.Get(28894);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(29034)))
				{
					result = StringTable.Get(29491);
				}
				else if (folderName.ToLower().EndsWith(StringTable.Get(1106)))
				{
					result = StringTable.Get(29508);
				}
			}
			// Returns either a localized folder name or the empty string. By this point folderName
			// may already have been replaced with a neutral key, even if the caller ignores the
			// return value.
			return result;
		}
	}
}
