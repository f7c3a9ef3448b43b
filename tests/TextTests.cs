/*
 * Checks localization: the menu's language button switches to the next locale and redraws texts,
 * and every key the game can show exists in every locale file. CodeKeys collects keys from string
 * literals in the source, and the data containers add the rest. Texts parses the locale files
 * found by Source in the source tree, so the check runs against the files on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Helpers;
using Model;
using net.branovia.developer;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class TextTests : GameTest
    {
        [Fact]
        public void TheLanguageButtonRedrawsTheScreenInTheNextLocale()
        {
            Run("click _okButton");
            Run("call SceneDialogs.ShowMenuDialog");
            // Read before the click, so the expected value is the locale that follows the current
            // one.
            string next = LocaleHelper.GetNextLocale();

            Run("click _languageButton/_button");

            Assert.Equal(next, LocaleHelper.GetCurrentLocale());
            Text help = UnityEngine.Object.FindObjectOfType<HelpView>().GetComponentInChildren<LocalizedText>().GetComponent<Text>();
            // The help text has to match the new locale's file.
            Assert.Equal(Texts(next)["help_1"], help.text);
        }

        [Fact]
        public void EveryKeyTheCodeShowsHasATextInEveryLocale()
        {
            var keys = new HashSet<string>(CodeKeys());
            foreach (Upgrade upgrade in UpgradesContainer.GetUpgrades())
            {
                keys.UnionWith(new[] { upgrade.TitleKey, upgrade.UnlockedDescriptionKey, upgrade.LockedDescriptionKey });
            }
            foreach (PurchaseItem item in PcsContainer.GetPcUpgrades().Cast<PurchaseItem>().Concat(FoodsContainer.GetAllFoods())
                .Concat(RecreationsContainer.GetHealingRecreations()).Concat(RecreationsContainer.GetRestRecreations()))
            {
                keys.UnionWith(new[] { item.TitleKey, item.UnlockedDescriptionKey });
            }
            foreach (ConfCompetition confCompetition in Enum.GetValues(typeof(ConfCompetitionType)).Cast<ConfCompetitionType>().SelectMany(ReqConfCompetitionContainer.GetConfCompetitions))
            {
                keys.UnionWith(new[] { confCompetition.NameKey, confCompetition.DescriptionKey });
            }
            foreach (PremPurchase premPurchase in PremPurchasesContainer.GetPremPurchases())
            {
                keys.UnionWith(new[] { premPurchase.TitleKey, premPurchase.DescriptionKey });
            }
            // Skip(1) leaves out the first BonusType value, whose info is not looked up.
            keys.UnionWith(Enum.GetValues(typeof(BonusType)).Cast<BonusType>().Skip(1).Select(type => BonusInfosContainer.GetBonusInfo(type).NameKey));

            foreach (string locale in Constants.Locales)
            {
                // Sorting the missing keys gives each locale a stable, readable failure message.
                Assert.Empty(keys.Except(Texts(locale).Keys).OrderBy(key => key));
            }
        }

        /// <summary>
        /// Literal keys passed to the text calls in src/, the first cells of the rows a list
        /// localizes, the numbered hint and order keys, and the labels the player sets.
        /// </summary>
        private static IEnumerable<string> CodeKeys()
        {
            // Four alternative groups catch the key of a text call, a "_textKey" pair, the last
            // literal inside Label(...), or the first item of a new[] literal; each match fills
            // only one of them.
            var calls = new Regex(@"(?:SetText|GetText|ShowToast|SetTitle|SetMessage)\(\s*@?""([a-z0-9_]+)""|""_textKey"", ""([a-z0-9_]+)""|Label\([^;]*""([a-z0-9_]+)""\)|new\s*\[\]\s*\{\s*""([a-z0-9_]+)""");
            // Takes a dialog call's arguments up to the first semicolon, and every lowercase
            // literal in them counts as a key.
            var dialogs = new Regex(@"Show(?:One|Two)ButtonsDialog\(([^;]*)");
            var literal = new Regex(@"@?""([a-z][a-z0-9_]*)""");
            // Catches numbered keys such as help_1 wherever they appear as literals.
            var numbered = new Regex(@"@?""((?:order_name|order_description|help)_\d+)""");
            // Searches src recursively but only the top level of player.
            foreach (string file in Directory.GetFiles(Source("src"), "*.cs", SearchOption.AllDirectories).Concat(Directory.GetFiles(Source("player"), "*.cs")))
            {
                string code = File.ReadAllText(file);
                foreach (Match match in calls.Matches(code))
                {
                    // Picks whichever of the four groups succeeded.
                    yield return match.Groups.Cast<Group>().Skip(1).First(group => group.Success).Value;
                }
                foreach (Match match in dialogs.Matches(code).Cast<Match>().SelectMany(call => literal.Matches(call.Groups[1].Value)))
                {
                    yield return match.Groups[1].Value;
                }
                foreach (Match match in numbered.Matches(code))
                {
                    yield return match.Groups[1].Value;
                }
            }
        }

        private static Dictionary<string, string> Texts(string locale)
        {
            // Skips lines starting with # and lines without '=', and splits at the first '=' so
            // values may contain '='; a literal \n becomes a newline, and a duplicate key makes
            // ToDictionary throw.
            return File.ReadAllLines(Source("src/Resources/Texts/" + locale + ".txt"))
                .Where(line => !line.StartsWith("#") && line.Contains("="))
                .ToDictionary(line => line.Substring(0, line.IndexOf('=')), line => line.Substring(line.IndexOf('=') + 1).Replace("\\n", "\n"));
        }

        private static string Source(string path)
        {
            // Walks up from the test binaries' folder to the first one holding src/Game.csproj and
            // resolves the path from there.
            string directory = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(directory, "src", "Game.csproj")))
            {
                directory = Path.GetDirectoryName(directory);
            }
            return Path.Combine(directory, path);
        }
    }
}
