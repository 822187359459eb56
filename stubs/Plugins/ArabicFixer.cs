// Stands in for the Arabic text shaping plug-in (ArabicSupport): a small replacement written here.
// Each Arabic letter takes its isolated, final, initial or medial presentation form (Unicode
// Arabic Presentation Forms-B) by its neighbours, lam-alef pairs become one ligature, other
// characters stay as they are, and each line is reversed for left-to-right drawing.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
    public class ArabicFixer
    {
        // Base letter, its isolated form, and its number of forms: 4 for letters that join on
        // both sides (isolated, final, initial, medial), 2 for letters that do not join the next
        // letter (isolated, final), 1 for hamza, which joins nothing.
        static readonly int[,] letters =
        {
            { 0x0621, 0xFE80, 1 }, { 0x0622, 0xFE81, 2 }, { 0x0623, 0xFE83, 2 }, { 0x0624, 0xFE85, 2 },
            { 0x0625, 0xFE87, 2 }, { 0x0626, 0xFE89, 4 }, { 0x0627, 0xFE8D, 2 }, { 0x0628, 0xFE8F, 4 },
            { 0x0629, 0xFE93, 2 }, { 0x062A, 0xFE95, 4 }, { 0x062B, 0xFE99, 4 }, { 0x062C, 0xFE9D, 4 },
            { 0x062D, 0xFEA1, 4 }, { 0x062E, 0xFEA5, 4 }, { 0x062F, 0xFEA9, 2 }, { 0x0630, 0xFEAB, 2 },
            { 0x0631, 0xFEAD, 2 }, { 0x0632, 0xFEAF, 2 }, { 0x0633, 0xFEB1, 4 }, { 0x0634, 0xFEB5, 4 },
            { 0x0635, 0xFEB9, 4 }, { 0x0636, 0xFEBD, 4 }, { 0x0637, 0xFEC1, 4 }, { 0x0638, 0xFEC5, 4 },
            { 0x0639, 0xFEC9, 4 }, { 0x063A, 0xFECD, 4 }, { 0x0641, 0xFED1, 4 }, { 0x0642, 0xFED5, 4 },
            { 0x0643, 0xFED9, 4 }, { 0x0644, 0xFEDD, 4 }, { 0x0645, 0xFEE1, 4 }, { 0x0646, 0xFEE5, 4 },
            { 0x0647, 0xFEE9, 4 }, { 0x0648, 0xFEED, 2 }, { 0x0649, 0xFEEF, 2 }, { 0x064A, 0xFEF1, 4 },
        };

        // Alef forms after lam -> isolated lam-alef ligature (its final form is the next code).
        static readonly Dictionary<char, int> lam_alef = new Dictionary<char, int>
        {
            { '\u0622', 0xFEF5 }, { '\u0623', 0xFEF7 }, { '\u0625', 0xFEF9 }, { '\u0627', 0xFEFB },
        };

        static readonly Dictionary<char, int> isolated = new Dictionary<char, int>();
        static readonly Dictionary<char, int> forms = new Dictionary<char, int>();

        static ArabicFixer()
        {
            for (int i = 0; i < letters.GetLength(0); i++)
            {
                isolated[(char)letters[i, 0]] = letters[i, 1];
                forms[(char)letters[i, 0]] = letters[i, 2];
            }
        }

        public static string Fix(string str)
        {
            string[] lines = str.Split('\n');
            for (int i = 0; i < lines.Length; i++)
                lines[i] = fix_line(lines[i]);
            return string.Join("\n", lines);
        }

        static string fix_line(string s)
        {
            StringBuilder shaped = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                int count = forms_of(c);
                if (count == 0)
                {
                    shaped.Append(c);
                    continue;
                }
                int prev = neighbour(s, i, -1);
                int next = neighbour(s, i, 1);
                bool joins_prev = count > 1 && prev >= 0 && forms_of(s[prev]) == 4;

                if (c == '\u0644' && i + 1 < s.Length && lam_alef.ContainsKey(s[i + 1]))
                {
                    shaped.Append((char)(lam_alef[s[i + 1]] + (joins_prev ? 1 : 0)));
                    i++;
                    continue;
                }

                bool joins_next = count == 4 && next >= 0 && forms_of(s[next]) > 1;
                int offset = joins_prev ? (joins_next ? 3 : 1) : (joins_next ? 2 : 0);
                shaped.Append((char)(isolated[c] + offset));
            }
            char[] chars = shaped.ToString().ToCharArray();
            System.Array.Reverse(chars);
            return new string(chars);
        }

        static int forms_of(char c)
        {
            int count;
            return forms.TryGetValue(c, out count) ? count : 0;
        }

        // The nearest character before (step -1) or after (step 1), skipping harakat, which
        // sit on a letter without breaking its joins; -1 at the line's end.
        static int neighbour(string s, int i, int step)
        {
            for (i += step; i >= 0 && i < s.Length; i += step)
            {
                if (s[i] < '\u064B' || s[i] > '\u0652')
                    return i;
            }
            return -1;
        }
    }
}
