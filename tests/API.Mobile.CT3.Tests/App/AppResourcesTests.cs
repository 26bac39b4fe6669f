/*
 * Checks the app's embedded string table against the app's own source. Every string property must
 * be readable without throwing, and every name the .cs and .xaml files reference must exist and
 * have non-empty text. Texts that the code uses as keys must keep their expected values or stay
 * distinct. Used names are found by scanning the source with regular expressions from the folder
 * holding CT3.slnx, so the test must run from a build output below that solution.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

namespace API.Mobile.CT3.Tests.App
{
    // The app's strings come from the embedded Resx/AppResources.resx.
    public class AppResourcesTests
    {
        /// <summary>
        /// Looked up by name with throwOnError true, so a renamed or removed resource class fails
        /// when the test class is initialized instead of giving null.
        /// </summary>
        private static readonly Type Strings = typeof(global::API.Mobile.CT3.App).Assembly.GetType("API.Mobile.CT3.Resx.AppResources", true);

        /// <summary>
        /// The generated properties are static and non-public, hence the binding flags. A name with
        /// no property gives a null PropertyInfo here, so callers check that the property exists
        /// before reading.
        /// </summary>
        private static string Read(string name) =>
            (string)Strings.GetProperty(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

        // Every AppResources.X (also through "using Resx = ...AppResources" and "using static") in API.Mobile.CT3.
        private static string[] UsedNames()
        {
            // Walks up from the test output folder until a folder holds CT3.slnx; the app's
            // sources are found beside it.
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "CT3.slnx"))) dir = dir.Parent;
            // The real resource names, used to filter bare identifiers in files that import the
            // class with using static.
            var names = Strings.GetProperties(BindingFlags.Static | BindingFlags.NonPublic).Select(p => p.Name).ToHashSet();
            var sep = Path.DirectorySeparatorChar;
            // Files under a Resx folder are skipped, so the generated class's own references to
            // itself are not counted.
            return Directory.GetFiles(Path.Combine(dir.FullName, "API.Mobile.CT3"), "*.*", SearchOption.AllDirectories)
                .Where(f => (f.EndsWith(".cs") || f.EndsWith(".xaml")) && !f.Contains(sep + "Resx" + sep))
                .SelectMany(f =>
                {
                    // Line comments are stripped first so that commented-out references are not
                    // counted; block comments and string literals stay.
                    var code = Regex.Replace(File.ReadAllText(f), @"//[^\n]*", "");
                    // Only the first alias in a file is followed; with "using Resx =
                    // X.AppResources;", "Resx.Foo" counts as Foo.
                    var alias = Regex.Match(code, @"using\s+(\w+)\s*=\s*[\w.]+\.AppResources\s*;");
                    var used = Regex.Matches(code, @"\bAppResources\s*\.\s*(\w+)").Select(m => m.Groups[1].Value);
                    if (alias.Success)
                        used = used.Concat(Regex.Matches(code, @"\b" + alias.Groups[1].Value + @"\s*\.\s*(\w+)").Select(m => m.Groups[1].Value));
                    // Under using static, any identifier not preceded by a word character or dot
                    // counts when it matches a resource name, so a local with the same name counts
                    // too.
                    if (Regex.IsMatch(code, @"using\s+static\s+[\w.]+\.AppResources\s*;"))
                        used = used.Concat(Regex.Matches(code, @"(?<![\w.])(\w+)").Select(m => m.Groups[1].Value).Where(names.Contains));
                    return used;
                })
                .Where(n => n != "ResourceManager" && n != "Culture" && n != "AppResources")
                .Distinct().ToArray();
        }

        [Fact]
        public void EveryUsedStringHasATextAndNoPropertyThrows()
        {
            // Every getter is run first so that one that throws fails the test before the usage
            // check.
            foreach (var p in Strings.GetProperties(BindingFlags.Static | BindingFlags.NonPublic).Where(p => p.PropertyType == typeof(string)))
                p.GetValue(null);

            var used = UsedNames();
            // The lower bound keeps the test from passing when the scan finds almost nothing, such
            // as after a change of folder layout or syntax.
            Assert.True(used.Length > 400, "found " + used.Length);
            Assert.DoesNotContain(used, n => Strings.GetProperty(n, BindingFlags.Static | BindingFlags.NonPublic) == null || string.IsNullOrEmpty(Read(n)));
        }

        [Fact]
        public void TextsTheCodeUsesAsKeysMatch()
        {
            // LoginScreen reads the saved password with this text as the dictionary key; the PIN save writes "Password".
            Assert.Equal("Password", Read("UserLevels_UserLogin_PasswordText"));

            // CurrentConditions.OnItemSelected picks the popup by the row's description text.
            var rows = new[] { "CurrentConditions_MainScreen_AvgTempText", "CurrentConditions_DrinkerPressure_TabName", "CurrentConditions_DrinkerTemperature_TabName",
                "CurrentConditions_EggRoomGraph_TabName", "CurrentConditions_MainScreen_AuxilaryTempLabelText", "Setup_DigitalInputs_MainScreenAuxiliaryInputsButtonText",
                "CurrentConditions_MainScreen_VariableFanButtonText", "CurrentConditions_MainScreen_OutSideTempLabelText", "CurrentConditions_MainScreen_SpareTempLabelText",
                "CurrentConditions_MainScreen_CO2SensorLabelText", "CurrentConditions_MainScreen_NH3SensorLabelText", "CurrentConditions_MainScreen_HouseRhLabelText",
                "CurrentConditions_MainScreen_SetTempText", "Alarms_EnvironmentSettings_AirSpeedText", "Alarms_EnvironmentSettings_StaticPressureText" };
            // The distinct count equals the array length only when no two row texts are the same,
            // which selection by text needs.
            Assert.Equal(rows.Length, rows.Select(Read).Distinct().Count());
        }
    }
}
