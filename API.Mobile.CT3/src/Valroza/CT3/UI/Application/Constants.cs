/*
 * Gathers the UI's fixed values in one static class with nested static classes: temperature
 * scaling numbers, numeric factors, control sizes, number format strings with matching step sizes,
 * per-language metadata, and a large tree of dotted string keys. The key classes mirror their own
 * nesting in their values, so Setup.Outputs.Inlet.Main.Outputs holds
 * "Setup.Outputs.Inlet.Main.Outputs". Every member is a const except the Languages.List array, so
 * there is no shared state and no call order to follow. C# copies const values into the code that
 * uses them at compile time, so a changed value reaches only code that is rebuilt.
 */
namespace Valroza.CT3.UI.Application
{
    /// <summary>
    /// Static and internal, so it cannot be instantiated and is reached only from its own assembly
    /// as Constants.Group.Name. Key values are plain strings, so the compiler does not catch a
    /// misspelt segment inside a value; only the constant names are checked.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Declared uint rather than int, so it cannot be negative. Using it where an int is
        /// expected needs an explicit cast, because C# has no implicit conversion from uint to int.
        /// </summary>
        internal const uint RefreshInterval = 0;

        /// <summary>
        /// The _Rel values are temperature differences, not points on the scale. A Fahrenheit span
        /// times 5/9 gives the Celsius span, stored in hundredths of a degree, and no 32-degree
        /// offset applies. Example: 10 °F × 5/9 = 5.555 °C, stored as 555.
        /// </summary>
        internal const int    _0_5_Fahrenheit_Rel =   27; // so 0.5F -> 0.2777... C -> level of 27.777... rounded down to 27.
        internal const int      _1_Fahrenheit_Rel =   54;
        /// <summary>
        /// Traced: 1.5 × 5/9 = 0.8333 °C, which in hundredths truncates to 83.
        /// </summary>
        internal const int    _1_5_Fahrenheit_Rel =   83;
        /// <summary>
        /// Traced: 3 × 5/9 = 1.666 °C, which truncates to 166.
        /// </summary>
        internal const int      _3_Fahrenheit_Rel =  166;
        internal const int      _5_Fahrenheit_Rel =  278;
        internal const int     _10_Fahrenheit_Rel =  555;
        /// <summary>
        /// Traced: 10.5 × 5/9 = 5.833 °C, which truncates to 583.
        /// </summary>
        internal const int   _10_5_Fahrenheit_Rel =  583;
        /// <summary>
        /// Traced: 20 × 5/9 = 11.11 °C, giving 1111; the 40 °F value below is this doubled, 2222.
        /// </summary>
        internal const int     _20_Fahrenheit_Rel = 1111;
        internal const int     _30_Fahrenheit_Rel = 1666;
        /// <summary>
        /// Traced: 30.5 × 5/9 = 16.944 °C, which truncates to 1694, 28 above the 30 °F value, the
        /// same step as 0.5 °F.
        /// </summary>
        internal const int   _30_5_Fahrenheit_Rel = 1694;
        internal const int     _40_Fahrenheit_Rel = 2222;
        /// <summary>
        /// Traced: 50 × 5/9 = 27.77 °C, which truncates to 2777, the 0.5 °F value with two more
        /// digits.
        /// </summary>
        internal const int     _50_Fahrenheit_Rel = 2777;

        /// <summary>
        /// The _Abs values are points on the scale, so the 32-degree offset is taken off first: (32
        /// − 32) × 5/9 = 0 °C, stored as 0.
        /// </summary>
        internal const int     _32_Fahrenheit_Abs =    0;
        /// <summary>
        /// Traced: (120 − 32) × 5/9 ≈ 48.9 °C, which in hundredths is 4890. This is the same
        /// hundredths-of-a-degree unit as the _Rel values.
        /// </summary>
        internal const int    _120_Fahrenheit_Abs = 4890;

        internal const int _27_Inch = 940;

        /// <summary>
        /// Its value also equals the size of the negative day range below, since MinDayNumber is
        /// −7.
        /// </summary>
        internal const int DaysPerWeek = 7;

        /// <summary>
        /// Both coordinates are 20, so a position built from the pair is offset equally on both
        /// axes.
        /// </summary>
        internal const int PopupX = 20;
        internal const int PopupY = 20;

        /// <summary>
        /// A factor of 1 leaves a value unchanged whether it multiplies or divides, so this value
        /// can fill a factor slot without changing anything.
        /// </summary>
        internal const int NoFactor = 1;
        /// <summary>
        /// The pulse factors differ by one power of ten: dividing by 100 leaves two decimal places
        /// and dividing by 1000 leaves three. Example: 12345 / 100 = 123.45 and 12345 / 1000 =
        /// 12.345.
        /// </summary>
        internal const int PulsesFactor = 100;
        internal const int PulsesFactorComma = 1000;
        /// <summary>
        /// Dividing by 10 leaves one decimal place, e.g. 875 / 10 = 87.5. This matches the
        /// one-decimal "F1" format for uniformity in FormatStrings.
        /// </summary>
        internal const int UniformityFactor = 10;

        /// <summary>
        /// The day range includes negative numbers. −7 is one week, or DaysPerWeek days, before day
        /// 0.
        /// </summary>
        internal const int MinDayNumber = -7;
        /// <summary>
        /// 999 is the largest three-digit number, so every value from −7 to 999 fits in three
        /// digits plus an optional sign.
        /// </summary>
        internal const int MaxDayNumber = 999;

        /// <summary>
        /// Two ASCII hyphen-minus characters, not a dash character, so any string comparison
        /// against it must use the same characters.
        /// </summary>
        internal const string HistoryDashes = "--";

        /// <summary>
        /// MainMenu and MainView are bare names with no dots, unlike the keys in the Main Menu
        /// region below, which all sit under a dotted group prefix.
        /// </summary>
        internal const string MainMenu = "MainMenu";
        internal const string MainView = "MainView";

        /// <summary>
        /// Each language appears twice: as an LCID string in List and as a nested class whose LCID
        /// constant holds the same string. The nested classes are declared in the same order as
        /// List.
        /// </summary>
        internal static class Languages
        {
            /// <summary>
            /// C# cannot declare an array const, so this is a static field that is set once when
            /// the type is first used. Its 11 entries are literals rather than references to the
            /// nested LCID constants, so renaming an LCID below does not change this list, and both
            /// places must be edited. Index 0 is English and index 10 is Japanese, following the
            /// class order below.
            /// </summary>
            internal static string[] List = {   "en-US", "es-MX",
                                                // If you add more languages, then also the ../Translation/Language.cs file!
                                                "nl-NL", "fr-FR",
                                                "th-TH", "zh-HANS",
                                                "tr-TR", "vi-VN",
                                                "ko-KR",
                                                "pl-PL", "ja-JP"};

            // Keep updated with ../Translation/Languages.cs -> LanguageCodesByCultureID and ../Localization.en-US.cs -> application_languages;
            internal static class English
            {
                /// <summary>
                /// NativeName is written in the language's own script and EnglishName is written in
                /// English. For English the two strings are identical.
                /// </summary>
                internal const string NativeName = "English";
                internal const string EnglishName = "English";
                /// <summary>
                /// Prefix is always the part of LCID before the hyphen, here "en" from "en-US"; the
                /// same rule holds in every language class below.
                /// </summary>
                internal const string Prefix = "en";
                internal const string LCID = "en-US";
                /// <summary>
                /// A ushort holds up to 65535, well above the largest CultureID here, 0x080A for
                /// Spanish.
                /// </summary>
                internal const ushort CultureID = 0x0409; // 1033 in decimal
                /// <summary>
                /// tahoma.ttf is the font for seven of the eleven languages. Only Vietnamese,
                /// Korean, Chinese and Japanese name a different file.
                /// </summary>
                internal const string FontName = "tahoma.ttf";
            } // static class English

            internal static class Spanish
            {
                /// <summary>
                /// The native name is written in lower case, as Spanish writes language names, so
                /// the casing differs from EnglishName.
                /// </summary>
                internal const string NativeName = "español";
                internal const string EnglishName = "Spanish";
                internal const string Prefix = "es";
                /// <summary>
                /// The region part MX selects Mexican Spanish, so the LCID is es-MX while Prefix
                /// keeps only the language part, es.
                /// </summary>
                internal const string LCID = "es-MX";
                internal const ushort CultureID = 0x080A; // 2058 in decimal
                internal const string FontName = "tahoma.ttf";
            } // static class Spanish

            internal static class Dutch
            {
                /// <summary>
                /// Native Dutch spelling, which differs from the English name "Dutch".
                /// </summary>
                internal const string NativeName = "Nederlands";
                internal const string EnglishName = "Dutch";
                internal const string Prefix = "nl";
                internal const string LCID = "nl-NL";
                internal const ushort CultureID = 0x0413; // 1043 in decimal
                internal const string FontName = "tahoma.ttf";
            } // static class Dutch

            internal static class French
            {
                /// <summary>
                /// Lower case and with a cedilla, as French writes its language names. Any font
                /// used to show it must cover ç.
                /// </summary>
                internal const string NativeName = "français";
                internal const string EnglishName = "French";
                internal const string Prefix = "fr";
                internal const string LCID = "fr-FR";
                internal const ushort CultureID = 0x040C;// 1036 in decimal
                internal const string FontName = "tahoma.ttf";
            } // static class French

            internal static class Thai
            {
                /// <summary>
                /// Written in Thai script, which the font named for this language must be able to
                /// draw for the name to show correctly.
                /// </summary>
                internal const string NativeName = "ไทย";
                internal const string EnglishName = "Thai";
                internal const string Prefix = "th";
                /// <summary>
                /// The region TH is Thailand, so the two letters before and after the hyphen are
                /// the same apart from case.
                /// </summary>
                internal const string LCID = "th-TH";
                internal const ushort CultureID = 0x041E; // 1054 in decimal
                internal const string FontName = "tahoma.ttf";
            } // static class Thai

            internal static class Chinese
            {
                /// <summary>
                /// Written in Han characters rather than Latin letters, so NativeName and
                /// EnglishName share no characters.
                /// </summary>
                internal const string NativeName = "中文";
                internal const string EnglishName = "Chinese";
                internal const string Prefix = "zh";
                /// <summary>
                /// It is the only LCID here with a script subtag (Hans, Simplified Chinese) after
                /// the hyphen instead of a two-letter region. Code that splits LCIDs expecting a
                /// region of two letters would therefore get four letters here.
                /// </summary>
                internal const string LCID = "zh-HANS";
                internal const ushort CultureID = 0x0804; // 2052 in decimal
                /// <summary>
                /// Unlike most other languages, Chinese uses a font file with an .ac3 extension, not
                /// .ttf.
                /// </summary>
                internal const string FontName = "simsun.ac3";
            } // static class Chinese

            internal static class Turkish
            {
                /// <summary>
                /// Contains ü and ç, so it needs a font that covers Turkish Latin letters.
                /// </summary>
                internal const string NativeName = "Türkçe";
                internal const string EnglishName = "Turkish";
                internal const string Prefix = "tr";
                internal const string LCID = "tr-TR";
                internal const ushort CultureID = 0x041F; // 1055 in decimal
                internal const string FontName = "tahoma.ttf";
            } // static class Turkish
            
            internal static class Vietnamese
            {
                /// <summary>
                /// Contains stacked diacritics such as ế and ệ. This class pairs the name with
                /// segoeui.ttf rather than the tahoma.ttf used by most languages.
                /// </summary>
                internal const string NativeName = "Tiếng Việt";
                internal const string EnglishName = "Vietnamese";
                internal const string Prefix = "vi";
                internal const string LCID = "vi-VN";
                internal const ushort CultureID = 0x042A; // 1066 in decimal
                /// <summary>
                /// One of the four languages whose font is not tahoma.ttf.
                /// </summary>
                internal const string FontName = "segoeui.ttf";
            } // static class Vietnamese

            internal static class Korean
            {
                /// <summary>
                /// Written in Hangul, and paired below with malgun.ttf rather than tahoma.ttf.
                /// </summary>
                internal const string NativeName = "한국어";
                internal const string EnglishName = "Korean";
                internal const string Prefix = "ko";
                internal const string LCID = "ko-KR";
                internal const ushort CultureID = 0x0412; // 1042 in decimal
                internal const string FontName = "malgun.ttf";
            } // static class Korean

            internal static class Polish
            {
                /// <summary>
                /// Unlike the other native names, this one is two words with a space, so its text
                /// is longer than its EnglishName.
                /// </summary>
                internal const string NativeName = "język polski";
                internal const string EnglishName = "Polish";
                internal const string Prefix = "pl";
                internal const string LCID = "pl-PL";
                internal const ushort CultureID = 0x0415; // 1045 in decimal
                internal const string FontName = "tahoma.ttf";
            } // static class Polish

            internal static class Japanese
            {
                /// <summary>
                /// Written in Japanese characters; some of these characters are also Han characters
                /// used in the Chinese name.
                /// </summary>
                internal const string NativeName = "日本語";
                internal const string EnglishName = "Japanese";
                internal const string Prefix = "ja";
                internal const string LCID = "ja-JP";
                internal const ushort CultureID = 0x0411; // 1041 in decimal
                /// <summary>
                /// Japanese shares simsun.ac3 with Chinese. Each is its own const, so changing one
                /// font name does not change the other.
                /// </summary>
                internal const string FontName = "simsun.ac3";
            } // static class Japanese
            
        } // static class Languages

        #region Main Menu
        /// <summary>
        /// Keys are dotted paths whose first segment names the group. Root here ends in a dot and
        /// is a prefix of every key beside it: "History." plus "MainScreen" gives
        /// "History.MainScreen".
        /// </summary>
        internal static class History
        {
            internal const string Root = "History.";
            internal const string MainScreen = "History.MainScreen";

            /// <summary>
            /// The Management group has a Reset key of the same shape, "Management.Reset"; the two
            /// are distinct strings.
            /// </summary>
            internal const string Reset = "History.Reset";

            /// <summary>
            /// Production's Root ends in a dot, but the Roots of its nested classes do not, so the
            /// nesting rule differs one level down.
            /// </summary>
            internal static class Production
            {
                internal const string Root = "History.Production.";

                /// <summary>
                /// A plain class rather than a static one like its neighbours. Root and Data hold
                /// the same string with no trailing dot, and Graph extends it with ".Graph". Feed
                /// and Mortality below have the same shape.
                /// </summary>
                internal class Water
                {
                    internal const string Root = "History.Production.Water";
                    internal const string Data = "History.Production.Water";
                    internal const string Graph = "History.Production.Water.Graph";
                } // class Water

                internal class Feed
                {
                    internal const string Root = "History.Production.Feed";
                    internal const string Data = "History.Production.Feed";
                    internal const string Graph = "History.Production.Feed.Graph";
                } // class Feed

                internal class Mortality
                {
                    internal const string Root = "History.Production.Mortality";
                    internal const string Data = "History.Production.Mortality";
                    internal const string Graph = "History.Production.Mortality.Graph";
                } // class Mortality

                /// <summary>
                /// This key is different from CurrentConditions.AuxiliaryData.MainScreen; the two
                /// share a segment name but not a path.
                /// </summary>
                internal const string AuxiliaryData = "History.Production.AuxiliaryData";

                /// <summary>
                /// Another flat key in Production with no nested class, like AuxiliaryData above.
                /// </summary>
                internal const string RuntimeFeedLine = "History.Production.RuntimeFeedLine";
            } // static class Production

            /// <summary>
            /// Root is private here, so code outside this class cannot read it. Day and Week
            /// therefore spell out the full path instead of being built from Root.
            /// </summary>
            internal static class Birds
            {
                private const string Root = "History.Birds.";
                internal const string Day = "History.Birds.Day";
                internal const string Week = "History.Birds.Week";
            } // static class Birds

            /// <summary>
            /// As in Birds, Root is private and every public key repeats the whole
            /// "History.Environment." prefix.
            /// </summary>
            internal static class Environment
            {
                private const string Root = "History.Environment.";
                internal const string ModeTemperature = "History.Environment.ModeTemperature";
                internal const string Sensors = "History.Environment.Sensors";
                internal const string AuxSensors = "History.Environment.AuxSensors";
                internal const string HumidityHouse = "History.Environment.HumidityHouse";
                internal const string HeatRunTimes = "History.Environment.HeatRunTimes";
            } // static class Environment
        } // static class History

        /// <summary>
        /// A flat group: every key is "Alarms." plus one segment, with no nested classes.
        /// </summary>
        internal static class Alarms
        {
            internal const string Root = "Alarms.";
            internal const string Messages = "Alarms.Messages";
            internal const string Status = "Alarms.Status";
            internal const string Overview = "Alarms.Overview";
            internal const string EnvironmentSettings = "Alarms.EnvironmentSettings";
            internal const string ProductionSettings = "Alarms.ProductionSettings";
            internal const string PDSSettings = "Alarms.PDSSettings";
            /// <summary>
            /// This key starts with "Alarms.", so it does not share the "History." prefix of the
            /// History group above.
            /// </summary>
            internal const string History = "Alarms.History";
        } // static class Alarms

        /// <summary>
        /// Each clock type below has its own Root and Overview. Most also have a ClockDetails key.
        /// </summary>
        internal static class Clocks
        {
            internal const string Root = "Clocks.";
            internal const string MainScreen = "Clocks.MainScreen";

            internal static class FeedClocks
            {
                internal const string Root = "Clocks.FeedClocks.";
                internal const string Overview = "Clocks.FeedClocks.Overview";
                internal const string ClockDetails = "Clocks.FeedClocks.ClockDetails";
            } // static class FeedClocks

            /// <summary>
            /// Unlike the other clock types in this group, FillClocks has Overview but no
            /// ClockDetails key.
            /// </summary>
            internal static class FillClocks
            {
                internal const string Root = "Clocks.FillClocks.";
                internal const string Overview = "Clocks.FillClocks.Overview";
            } // static class FillClocks

            internal static class LightClocks
            {
                internal const string Root = "Clocks.LightClocks.";
                internal const string Overview = "Clocks.LightClocks.Overview";
                internal const string ClockDetails = "Clocks.LightClocks.ClockDetails";
            } // static class LightClocks
            /// <summary>
            /// The segment is PDSFlushClocks here, while Setup.Outputs.Clock uses PDSFlushing and
            /// Curves uses PDSFlushingClock. These are three unrelated strings.
            /// </summary>
            internal static class PDSFlushClocks
            {
                internal const string Root = "Clocks.PDSFlushClocks.";
                internal const string Overview = "Clocks.PDSFlushClocks.Overview";
                internal const string ClockDetails = "Clocks.PDSFlushClocks.ClockDetails";
            } // static class PDSFlushClocks
            internal static class SpareClocks
            {
                internal const string Root = "Clocks.SpareClocks.";
                internal const string Overview = "Clocks.SpareClocks.Overview";
                internal const string ClockDetails = "Clocks.SpareClocks.ClockDetails";
            } // static class SpareClocks

            internal static class WaterClocks
            {
                internal const string Root = "Clocks.WaterClocks.";
                internal const string Overview = "Clocks.WaterClocks.Overview";
                internal const string ClockDetails = "Clocks.WaterClocks.ClockDetails";
            } // static class WaterClocks
        } // static class Clocks

        /// <summary>
        /// Plain integer sizes rather than key strings, and the shown code does not state their
        /// unit. EditBoxHeight and RelayCloseSizeHeight share the value 28.
        /// </summary>
        internal static class ControlSizes
        {
            internal const int EditBoxHeight = 28;
            /// <summary>
            /// The three list control heights are close to each other: 241 for sensors, 247 for
            /// outputs and 235 for clocks.
            /// </summary>
            internal const int SensorDataListControlHeight = 241;
            internal const int OutputDataListControlHeight = 247;
            internal const int ClockDataListControlHeight = 235;
            /// <summary>
            /// 313 is the largest height in this class, above every list control height.
            /// </summary>
            internal const int TableFullHeight = 313;
            internal const int RelayCloseSizeHeight = 28;
            /// <summary>
            /// RelayCloseSize is the only size here with both a height (28) and a width (80).
            /// </summary>
            internal const int RelayCloseSizeWidth = 80;
        } // static class ControlSizes

        /// <summary>
        /// Top-level keys here are flat, and the detail screens sit in four nested classes that
        /// each have their own Root and MainScreen.
        /// </summary>
        internal static class CurrentConditions
        {
            internal const string Root = "CurrentConditions.";
            internal const string MainScreen = "CurrentConditions.MainScreen";
            /// <summary>
            /// The constant name is plural, but its value ends in the singular ".Graph".
            /// </summary>
            internal const string Graphs = "CurrentConditions.Graph";
            internal const string Temperatures = "CurrentConditions.Temperatures";
            internal const string VarSpeed = "CurrentConditions.VarSpeed";
            internal const string TodaysWater = "CurrentConditions.TodaysWater";
            internal const string TodaysFeed = "CurrentConditions.TodaysFeed";
            internal const string DrinkerPressure = "CurrentConditions.DrinkerPressure";
            internal const string DrinkerTemperature = "CurrentConditions.DrinkerTemperature";
            /// <summary>
            /// This key lies under "CurrentConditions.", so it does not share the "Clocks." prefix
            /// of the Clocks group.
            /// </summary>
            internal const string Clocks = "CurrentConditions.Clocks";

            /// <summary>
            /// This AuxiliaryData sits under CurrentConditions and is a different path from
            /// History.Production.AuxiliaryData.
            /// </summary>
            internal static class AuxiliaryData
            {
                internal const string Root = "CurrentConditions.AuxiliaryData.";
                internal const string MainScreen = "CurrentConditions.AuxiliaryData.MainScreen";
                internal const string DigitalIn = "CurrentConditions.AuxiliaryData.DigitalIn";
                internal const string Temperature = "CurrentConditions.AuxiliaryData.Temperature";
            } // static class AuxiliaryData

            internal static class BirdData
            {
                internal const string Root = "CurrentConditions.BirdData.";
                internal const string MainScreen = "CurrentConditions.BirdData.MainScreen";
                internal const string Weight = "CurrentConditions.BirdData.Weight";
                internal const string ReadOut = "CurrentConditions.BirdData.ReadOut";
                internal const string Population = "CurrentConditions.BirdData.Population";
            } // static class BirdData

            /// <summary>
            /// Each run-time key adds one equipment segment to "CurrentConditions.RunTimes.".
            /// </summary>
            internal static class RunTimes
            {
                internal const string Root = "CurrentConditions.RunTimes.";
                internal const string MainScreen = "CurrentConditions.RunTimes.MainScreen";
                internal const string TunnelFans = "CurrentConditions.RunTimes.TunnelFans";
                internal const string ExhaustFans = "CurrentConditions.RunTimes.ExhaustFans";
                internal const string StirFans = "CurrentConditions.RunTimes.StirFans";
                internal const string Cool = "CurrentConditions.RunTimes.Cool";
                internal const string Coolpad = "CurrentConditions.RunTimes.Coolpad";
                internal const string Heatzones = "CurrentConditions.RunTimes.Heatzones";
                internal const string Feedlines = "CurrentConditions.RunTimes.Feedlines";
            } // static class RunTimes

            /// <summary>
            /// SwitchStatus has a public Root, but each nested class keeps its Root private and
            /// exposes only MainScreen, with the full path written out.
            /// </summary>
            internal static class SwitchStatus
            {
                internal const string Root = "CurrentConditions.SwitchStatus.";
                internal const string MainScreen = "CurrentConditions.SwitchStatus.MainScreen";
                internal static class Clock
                {
                    private const string Root = "CurrentConditions.SwitchStatus.Clock.";
                    internal const string MainScreen = "CurrentConditions.SwitchStatus.Clock.MainScreen";
                } // static class Clock
                internal static class Curtain
                {
                    private const string Root = "CurrentConditions.SwitchStatus.Curtain.";
                    internal const string MainScreen = "CurrentConditions.SwitchStatus.Curtain.MainScreen";
                } // static class Curtain
                internal static class Miscellaneous
                {
                    private const string Root = "CurrentConditions.SwitchStatus.Miscellaneous.";
                    internal const string MainScreen = "CurrentConditions.SwitchStatus.Miscellaneous.MainScreen";
                } // static class Miscellaneous
                internal static class Ventilation
                {
                    private const string Root = "CurrentConditions.SwitchStatus.Ventilation.";
                    internal const string MainScreen = "CurrentConditions.SwitchStatus.Ventilation.MainScreen";
                } // static class Ventilation
            } // static class SwitchStatus
        } // static class CurrentConditions

        /// <summary>
        /// A flat group in which every curve key is "Curves." plus one segment.
        /// </summary>
        internal static class Curves
        {
            internal const string Root = "Curves.";
            internal const string MainScreen = "Curves.MainScreen";
            internal const string SetTemperature = "Curves.SetTemperature";
            internal const string MinimumVentilationTimer = "Curves.MinimumVentilationTimer";
            internal const string WaterFlowAlarm = "Curves.WaterFlowAlarm";
            internal const string LightClock = "Curves.LightClock";
            internal const string FeedClock = "Curves.FeedClock";
            internal const string FeederWindowRamp = "Curves.FeederWindowRamp";
            internal const string WaterPressure = "Curves.WaterPressure";
            internal const string PDSFlushingClock = "Curves.PDSFlushingClock";
            internal const string PDSRegulatorPressure = "Curves.PDSRegulatorPressure";
        } // static class Curves

        /// <summary>
        /// Holds quantities, not keys. Both are uint counts with the value 6, so using them as int
        /// needs an explicit cast.
        /// </summary>
        internal static class Factory
        {
            internal const uint MainCurtainNumberOf = 6;
            internal const uint PotentiometerNumberOf = 6;
        } // static class Factory

        /// <summary>
        /// Each string is a .NET standard fixed-point format: "F" followed by the number of decimal
        /// places. Each StepSize is one unit in the last shown place, so "F3" pairs with 0.001.
        /// Example: 1.23456.ToString("F3") gives "1.235", with the current culture's decimal
        /// separator.
        /// </summary>
        internal static class FormatStrings
        {
            /// <summary>
            /// Grams show no decimals and step by whole units: 1234.6 formats as "1235".
            /// </summary>
            internal const string FormatStringWeightGram = "F0";
            internal const double StepSizeWeightGram = 1;
            /// <summary>
            /// Kilograms show three decimals, the same precision as whole grams. 0.001 and 0.01
            /// cannot be stored exactly as binary doubles, so adding a step many times can drift
            /// slightly, and formatting with the paired "F" string rounds the drift away when
            /// shown.
            /// </summary>
            internal const string FormatStringWeightKilogram = "F3";
            internal const double StepSizeWeightKilogram = 0.001;
            /// <summary>
            /// Pounds show two decimals, with a step of 0.01: 2.346 formats as "2.35".
            /// </summary>
            internal const string FormatStringWeightPound = "F2";
            internal const double StepSizeWeightPound = 0.01;

            /// <summary>
            /// The bird weight format and step values are the same as the Weight ones above, but
            /// they are separate constants, so changing one set leaves the other as it is.
            /// </summary>
            internal const string FormatStringBirdWeightGram = "F0";
            internal const double StepSizeBirdWeightGram = 1;
            internal const string FormatStringBirdWeightKilogram = "F3";
            internal const double StepSizeBirdWeightKilogram = 0.001;
            internal const string FormatStringBirdWeightPound = "F2";
            internal const double StepSizeBirdWeightPound = 0.01;

            /// <summary>
            /// Only a format and no step size. "F1" shows one decimal: 87.46 formats as "87.5".
            /// </summary>
            internal const string FormatStringUniformity = "F1";

            /// <summary>
            /// Two decimals with no paired step size: 0.1234 formats as "0.12".
            /// </summary>
            internal const string FormatStringCovariance = "F2";

            /// <summary>
            /// Liters and gallons share one decimal and a step of 0.1, so a value of 12.25 formats
            /// as "12.3" in either unit.
            /// </summary>
            internal const string FormatStringVolumeLiter = "F1";
            internal const double StepSizeVolumeLiter = 0.1;
            internal const string FormatStringVolumeGallon = "F1";
            internal const double StepSizeVolumeGallon = 0.1;

            /// <summary>
            /// Whole numbers only, with a step of 1, as for Airflow below.
            /// </summary>
            internal const string FormatStringHeatOverTime = "F0";
            internal const double StepSizeHeatOverTime = 1;

            internal const string FormatStringAirflow = "F0";
            internal const double StepSizeAirflow = 1;
        } // static class FormatStrings

        /// <summary>
        /// Mixes flat keys with nested classes. Feed and Water follow the Root-equals-Data shape
        /// used under History.Production.
        /// </summary>
        internal static class Management
        {
            internal const string Root = "Management.";
            internal const string MainScreen = "Management.MainScreen";
            internal const string RelationShips = "Management.RelationShips";
            internal const string Inventory = "Management.Inventory";

            internal const string Reset = "Management.Reset";
            /// <summary>
            /// Root and Data are the same string, and Graph appends ".Graph".
            /// </summary>
            internal static class Feed
            {
                internal const string Root = "Management.Feed";
                internal const string Data = "Management.Feed";
                internal const string Graph = "Management.Feed.Graph";
            } // static class Feed

            internal static class Flock
            {
                internal const string Root = "Management.Flock.";
                internal const string Info = "Management.Flock.Info";
                internal const string Setup = "Management.Flock.Setup";
                internal const string Deliver = "Management.Flock.Deliver";
                internal const string Standard = "Management.Flock.Standard";

                /// <summary>
                /// ZeroCalibration is a Flock key, distinct from the calibration keys in
                /// Setup.AnalogInputs.BirdScale.
                /// </summary>
                internal const string ZeroCalibration = "Management.Flock.ZeroCalibration";
            } // static class Flock

            /// <summary>
            /// Root has no trailing dot, and Total, Females and Males append their word directly.
            /// So "Management.Mortality" is a plain prefix of "Management.MortalityTotal" but not a
            /// dotted parent segment of it.
            /// </summary>
            internal static class Mortality
            {
                internal const string Root = "Management.Mortality";
                internal const string Total = "Management.MortalityTotal";
                internal const string Females = "Management.MortalityFemales";
                internal const string Males = "Management.MortalityMales";
            } // static class Mortality

            /// <summary>
            /// Root and Data are equal. Three graph keys extend them: Graph, IncrementGraph and
            /// ComparisonGraph.
            /// </summary>
            internal static class Water
            {
                internal const string Root = "Management.Water";
                internal const string Data = "Management.Water";
                internal const string Graph = "Management.Water.Graph";
                internal const string IncrementGraph = "Management.Water.IncrementGraph";
                internal const string ComparisonGraph = "Management.Water.ComparisonGraph";
            } // static class Water
        } // static class Management

        /// <summary>
        /// Holds screen keys and text keys together. Many constants named ...Text point to values
        /// ending in Name or in Text.
        /// </summary>
        internal static class OutputAndTemperatures
        {
            internal const string Root = "OutputAndTemperatures.";
            /// <summary>
            /// The group name alone, without the trailing dot that Root adds.
            /// </summary>
            internal const string OutputAndTemperaturesName = "OutputAndTemperatures";
            internal const string HouseEnvironment = "OutputAndTemperatures.HouseEnvironment";
            internal const string ReasonTemperatureOnText = "OutputAndTemperatures.ReasonTemperatureOnText";
            internal const string ReasonTemperatureOffText = "OutputAndTemperatures.ReasonTemperatureOffText";

            internal const string OutputVariableFanText = "OutputAndTemperatures.OutputVariableFanText";
            /// <summary>
            /// Several constant names end in NameText while their values end in Name, e.g.
            /// TunnelNameText holds "OutputAndTemperatures.TunnelName". Others, such as
            /// SprinklerNameText, keep Text in the value, so check each value rather than the name.
            /// </summary>
            internal const string TunnelNameText = "OutputAndTemperatures.TunnelName";
            internal const string NaturalNameText = "OutputAndTemperatures.NaturalName";
            internal const string MainCurtainRangeText = "OutputAndTemperatures.MainCurtainRangeText";
            internal const string SecondSPNameText = "OutputAndTemperatures.SecondSPName";
            internal const string AtticAirNameText = "OutputAndTemperatures.AtticAirName";
            internal const string MaxVarSpeedNameText = "OutputAndTemperatures.MaxVarSpeedName";
            internal const string MinVarSpeedNameText = "OutputAndTemperatures.MinVarSpeedName";
            internal const string SetpointTempNameText = "OutputAndTemperatures.SetpointTempName";
            internal const string SpareTemperatureNameText = "OutputAndTemperatures.SpareTemperatureName";
            /// <summary>
            /// The constant is ExhaustFanText, but its value ends in ExhaustFanName. StirFanText,
            /// TunnelFanText and HeaterText follow the same pattern.
            /// </summary>
            internal const string ExhaustFanText = "OutputAndTemperatures.ExhaustFanName";
            internal const string CoolpadNameText = "OutputAndTemperatures.CoolpadName";
            internal const string SprinklerNameText = "OutputAndTemperatures.SprinklerNameText";
            internal const string CoolNameText = "OutputAndTemperatures.CoolName";
            internal const string StirFanText = "OutputAndTemperatures.StirFanName";
            internal const string TunnelFanText = "OutputAndTemperatures.TunnelFanName";
            internal const string HeaterText = "OutputAndTemperatures.HeaterName";
            internal const string DrinkerPressureNameText = "OutputAndTemperatures.DrinkerPressureName";
            internal const string DrinkerTempSensorNameText = "OutputAndTemperatures.DrinkerTempSensorName";

            /// <summary>
            /// The class is named ComboBoxTimer, but its key segment is TimerComboBox. Root is
            /// private, so only the six choice keys are visible outside.
            /// </summary>
            internal static class ComboBoxTimer
            {
                private const string Root = "OutputAndTemperatures.TimerComboBox.";

                /// <summary>
                /// None is the first of six timer choices; the other five are Timer1, Timer2,
                /// StirOn, MinVent and MinCycl.
                /// </summary>
                internal const string None = "OutputAndTemperatures.TimerComboBox.None";
                internal const string Timer1 = "OutputAndTemperatures.TimerComboBox.Timer1";
                internal const string Timer2 = "OutputAndTemperatures.TimerComboBox.Timer2";
                internal const string StirOn = "OutputAndTemperatures.TimerComboBox.StirOn";
                internal const string MinVent = "OutputAndTemperatures.TimerComboBox.MinVent";
                internal const string MinCycl = "OutputAndTemperatures.TimerComboBox.MinCycl";
            } // static class ComboBoxTimer

            /// <summary>
            /// As with the timer keys, the class name and the key segment ("TunnelComboBox") are in
            /// reverse order, and Root is private.
            /// </summary>
            internal static class ComboBoxTunnelMode
            {
                private const string Root = "OutputAndTemperatures.TunnelComboBox.";

                /// <summary>
                /// Three tunnel choices: Allowed, NotAllowed and LockedInTunnel.
                /// </summary>
                internal const string Allowed = "OutputAndTemperatures.TunnelComboBox.Allowed";
                internal const string NotAllowed = "OutputAndTemperatures.TunnelComboBox.NotAllowed";
                internal const string LockedInTunnel = "OutputAndTemperatures.TunnelComboBox.LockedInTunnel";
            } // static class ComboBoxTunnelMode
        } // static class OutputAndTemperatures

        /// <summary>
        /// Each value equals its constant's name, with no dots, like MainMenu and MainView.
        /// </summary>
        internal static class Popups
        {
            internal const string BasePopup = "BasePopup";
            internal const string GenericPopup = "GenericPopup";
            internal const string NumericInputPopup = "NumericInputPopup";
            internal const string SensorSelectionPopup = "SensorSelectionPopup";
            internal const string SpinnerInputPopup = "SpinnerInputPopup";
            internal const string TextInputPopup = "TextInputPopup";
        } // static class Popups

        /// <summary>
        /// A flat group in which each program action is "Programs." plus one segment.
        /// </summary>
        internal static class Programs
        {
            internal const string Root = "Programs.";
            internal const string MainScreen = "Programs.MainScreen";
            internal const string Activate = "Programs.Activate";
            internal const string Delete = "Programs.Delete";
            internal const string Save = "Programs.Save";
            internal const string Yesterday = "Programs.Yesterday";
            internal const string Available = "Programs.Available";
            internal const string SetupKey = "Programs.SetupKey";
        } // static class Programs

        /// <summary>
        /// The deepest tree: groups for analog inputs, assignments, digital inputs, general
        /// settings and outputs, each with a Root ending in a dot.
        /// </summary>
        internal static class Setup
        {
            internal const string Root = "Setup.";
            internal const string MainScreen = "Setup.MainScreen";
            internal const string House = "Setup.House";

            /// <summary>
            /// Flat keys for simple inputs, followed by nested classes for inputs that have their
            /// own calibration screens.
            /// </summary>
            internal static class AnalogInputs
            {
                internal const string Root = "Setup.AnalogInputs.";
                internal const string MainScreen = "Setup.AnalogInputs.MainScreen";
                internal const string TypeAndNumbers = "Setup.AnalogInputs.TypeAndNumbers";
                internal const string HouseTemperatures = "Setup.AnalogInputs.HouseTemperatures";
                internal const string DrinkerPressure = "Setup.AnalogInputs.DrinkerPressure";
                internal const string PDSAirPressure = "Setup.AnalogInputs.PDSAirPressure";
                internal const string DrinkerTemperatureSensor = "Setup.AnalogInputs.DrinkerTemperatureSensor";
                internal const string HouseHumidity = "Setup.AnalogInputs.HouseHumidity";
                internal const string Potentiometers = "Setup.AnalogInputs.Potentiometers";
                /// <summary>
                /// The constant name is singular, but its value ends in the plural "CO2Sensors".
                /// </summary>
                internal const string CO2Sensor = "Setup.AnalogInputs.CO2Sensors";

                /// <summary>
                /// Each analog subclass has InputAndCalibration. Only BirdScale and StaticPressure
                /// add further keys.
                /// </summary>
                internal static class AuxTemperatures
                {
                    internal const string Root = "Setup.AnalogInputs.AuxTemperatures.";
                    internal const string InputAndCalibration = "Setup.AnalogInputs.AuxTemperatures.InputAndCalibration";
                } // static class AuxTemperatures

                /// <summary>
                /// BirdScale has four keys beyond Root: InputAndCalibration, Control, Calibrate and
                /// CalibrateCounts.
                /// </summary>
                internal static class BirdScale
                {
                    internal const string Root = "Setup.AnalogInputs.BirdScale.";
                    internal const string InputAndCalibration = "Setup.AnalogInputs.BirdScale.InputAndCalibration";
                    internal const string Control = "Setup.AnalogInputs.BirdScale.Control";
                    internal const string Calibrate = "Setup.AnalogInputs.BirdScale.Calibrate";
                    internal const string CalibrateCounts = "Setup.AnalogInputs.BirdScale.CalibrateCounts";
                } // static class BirdScale

                internal static class OutsideTemperature
                {
                    internal const string Root = "Setup.AnalogInputs.OutsideTemperature.";
                    internal const string InputAndCalibration = "Setup.AnalogInputs.OutsideTemperature.InputAndCalibration";
                } // static class OutsideTemperature

                internal static class SpareTemperature
                {
                    internal const string Root = "Setup.AnalogInputs.SpareTemperature.";
                    internal const string InputAndCalibration = "Setup.AnalogInputs.SpareTemperature.InputAndCalibration";
                } // static class SpareTemperature

                internal static class StaticPressure
                {
                    internal const string Root = "Setup.AnalogInputs.StaticPressure.";
                    internal const string InputAndCalibration = "Setup.AnalogInputs.StaticPressure.InputAndCalibration";
                    internal const string Control = "Setup.AnalogInputs.StaticPressure.Control";
                } // static class StaticPressure
            } // static class AnalogInputs

            internal static class Assignments
            {
                internal const string Root = "Setup.Assignments.";
                internal const string MainScreen = "Setup.Assignments.MainScreen";
                internal const string Sensor = "Setup.Assignments.Sensor";
                internal const string Functions = "Setup.Assignments.Functions";
            } // static class Assignments

            /// <summary>
            /// Besides screen keys, OnText, OffText, NameText and PerPulseText are text keys.
            /// OnText and OffText hold values ending in On and Off, without Text.
            /// </summary>
            internal static class DigitalInputs
            {
                internal const string Root = "Setup.DigitalInputs.";
                internal const string MainScreen = "Setup.DigitalInputs.MainScreen";
                internal const string TypeAndNumbers = "Setup.DigitalInputs.TypeAndNumbers";
                internal const string OnText = "Setup.DigitalInputs.On";
                internal const string OffText = "Setup.DigitalInputs.Off";
                internal const string NameText = "Setup.DigitalInputs.NameText";
                internal const string PerPulseText = "Setup.DigitalInputs.PerPulseText";

                /// <summary>
                /// Each DigitalInputs subclass, from AirSpeed to WaterPressure, has exactly Root,
                /// InputAndCalibration and Control.
                /// </summary>
                internal static class AirSpeed
                {
                    internal const string Root = "Setup.DigitalInputs.AirSpeed.";
                    internal const string InputAndCalibration = "Setup.DigitalInputs.AirSpeed.InputAndCalibration";
                    internal const string Control = "Setup.DigitalInputs.AirSpeed.Control";
                } // static class AirSpeed

                internal static class AugerRunTime
                {
                    internal const string Root = "Setup.DigitalInputs.AugerRunTime.";
                    internal const string InputAndCalibration = "Setup.DigitalInputs.AugerRunTime.InputAndCalibration";
                    internal const string Control = "Setup.DigitalInputs.AugerRunTime.Control";
                } // static class AugerRunTime

                internal static class AuxiliaryInputs
                {
                    internal const string Root = "Setup.DigitalInputs.AuxiliaryInputs.";
                    internal const string InputAndCalibration = "Setup.DigitalInputs.AuxiliaryInputs.InputAndCalibration";
                    internal const string Control = "Setup.DigitalInputs.AuxiliaryInputs.Control";
                } // static class AuxiliaryInputs

                internal static class DumpScales
                {
                    internal const string Root = "Setup.DigitalInputs.DumpScales.";
                    internal const string InputAndCalibration = "Setup.DigitalInputs.DumpScales.InputAndCalibration";
                    internal const string Control = "Setup.DigitalInputs.DumpScales.Control";
                } // static class DumpScales

                internal static class FeedLines
                {
                    internal const string Root = "Setup.DigitalInputs.FeedLines.";
                    internal const string InputAndCalibration = "Setup.DigitalInputs.FeedLines.InputAndCalibration";
                    internal const string Control = "Setup.DigitalInputs.FeedLines.Control";
                } // static class FeedLines

                internal static class FlushFeedback
                {
                    internal const string Root = "Setup.DigitalInputs.FlushFeedback.";
                    internal const string InputAndCalibration = "Setup.DigitalInputs.FlushFeedback.InputAndCalibration";
                    internal const string Control = "Setup.DigitalInputs.FlushFeedback.Control";
                } // static class FlushFeedback

                internal static class WaterMeters
                {
                    internal const string Root = "Setup.DigitalInputs.WaterMeters.";
                    internal const string InputAndCalibration = "Setup.DigitalInputs.WaterMeters.InputAndCalibration";
                    internal const string Control = "Setup.DigitalInputs.WaterMeters.Control";
                } // static class WaterMeters

                /// <summary>
                /// This is a DigitalInputs path and is distinct from Curves.WaterPressure, although
                /// the segment name is the same.
                /// </summary>
                internal static class WaterPressure
                {
                    internal const string Root = "Setup.DigitalInputs.WaterPressure.";
                    internal const string InputAndCalibration = "Setup.DigitalInputs.WaterPressure.InputAndCalibration";
                    internal const string Control = "Setup.DigitalInputs.WaterPressure.Control";
                } // static class WaterPressure
            }

            /// <summary>
            /// General settings keys, with nested classes for Display and RelaySettings.
            /// </summary>
            internal static class General
            {
                internal const string Root = "Setup.General.";
                internal const string MainScreen = "Setup.General.MainScreen";
                internal const string Settings = "Setup.General.Settings";
                internal const string Units = "Setup.General.Units";
                internal const string IoBoards = "Setup.General.IoBoards";
                internal const string UserLevelsAndPasswords = "Setup.General.UserLevelsAndPasswords";
                internal const string Info = "Setup.General.Info";
                /// <summary>
                /// The constant is USBInfo, but its value is "Setup.General.InfoUSB", with the
                /// words in reverse order.
                /// </summary>
                internal const string USBInfo = "Setup.General.InfoUSB";
                internal const string Collect = "Setup.General.Collect";

                internal static class Display
                {
                    internal const string Root = "Setup.General.Display.";
                    internal const string MainScreen = "Setup.General.Display.MainScreen";
                    internal const string BacklightControl = "Setup.General.Display.BacklightControl";
                    internal const string TouchScreenCalibration = "Setup.General.Display.TouchScreenCalibration";
                } // static class Display

                /// <summary>
                /// Mostly text keys for one screen: a title, three buttons and four column headers,
                /// plus a nested class for board choices.
                /// </summary>
                internal static class RelaySettings
                {
                    internal const string Root = "Setup.General.RelaySettings.";
                    internal const string MainScreen = "Setup.General.RelaySettings.MainScreen";
                    internal const string TitleText = "Setup.General.RelaySettings.TitleText";
                    internal const string ButtonAddBoard = "Setup.General.RelaySettings.ButtonAddBoard";
                    internal const string ButtonRemoveBoard = "Setup.General.RelaySettings.ButtonRemoveBoard";
                    internal const string ButtonValidateRelays = "Setup.General.RelaySettings.ButtonValidateRelays";
                    internal const string HeaderBoard = "Setup.General.RelaySettings.HeaderBoard";
                    internal const string HeaderNumberOutputs = "Setup.General.RelaySettings.HeaderNumberOutputs";
                    internal const string HeaderFirst = "Setup.General.RelaySettings.HeaderFirst";
                    internal const string HeaderLast = "Setup.General.RelaySettings.HeaderLast";
                    /// <summary>
                    /// Four board choices, with None first. The names are used as they stand in
                    /// both the constant and the value.
                    /// </summary>
                    internal static class Board
                    {
                        internal const string Root = "Setup.General.RelaySettings.Board.";
                        internal const string None = "Setup.General.RelaySettings.Board.None";
                        internal const string IOM16 = "Setup.General.RelaySettings.Board.IOM16";
                        internal const string iMSCM8 = "Setup.General.RelaySettings.Board.iMSCM8";
                        internal const string iMSCM16 = "Setup.General.RelaySettings.Board.iMSCM16";
                    } // static class Board
                } // static class RelaySettings
            } // static class General

            /// <summary>
            /// Output setup keys grouped by equipment. Each nested group has a MainScreen or
            /// Outputs key, and some have Control.
            /// </summary>
            internal static class Outputs
            {
                internal const string Root = "Setup.Outputs.";
                internal const string MainScreen = "Setup.Outputs.MainScreen";
                internal const string EquippedAndNumbers = "Setup.Outputs.EquippedAndNumbers";

                /// <summary>
                /// Feed and PDSFlushing have both Outputs and Control keys. Fill, Light, Spare and
                /// Water have only Outputs.
                /// </summary>
                internal static class Clock
                {
                    internal const string Root = "Setup.Outputs.Clock.";
                    internal const string MainScreen = "Setup.Outputs.Clock.MainScreen";

                    internal static class Feed
                    {
                        internal const string Root = "Setup.Outputs.Clock.Feed.";
                        internal const string Outputs = "Setup.Outputs.Clock.Feed.Outputs";
                        internal const string Control = "Setup.Outputs.Clock.Feed.Control";
                    } // static class Feed

                    internal static class Fill
                    {
                        internal const string Root = "Setup.Outputs.Clock.Fill.";
                        internal const string Outputs = "Setup.Outputs.Clock.Fill.Outputs";
                    } // static class Fill

                    internal static class Light
                    {
                        internal const string Root = "Setup.Outputs.Clock.Light.";
                        internal const string Outputs = "Setup.Outputs.Clock.Light.Outputs";
                    } // static class Light
                    internal static class PDSFlushing
                    {
                        internal const string Root = "Setup.Outputs.Clock.PDSFlushing.";
                        internal const string Outputs = "Setup.Outputs.Clock.PDSFlushing.Outputs";
                        internal const string Control = "Setup.Outputs.Clock.PDSFlushing.Control";
                    } // static class PDSFlushing
                    internal static class Spare
                    {
                        internal const string Root = "Setup.Outputs.Clock.Spare.";
                        internal const string Outputs = "Setup.Outputs.Clock.Spare.Outputs";
                    } // static class Spare

                    internal static class Water
                    {
                        internal const string Root = "Setup.Outputs.Clock.Water.";
                        internal const string Outputs = "Setup.Outputs.Clock.Water.Outputs";
                    } // static class Water
                } // static class Clock

                /// <summary>
                /// Each of the six inlet types has both an Outputs key and a Control key.
                /// </summary>
                internal static class Inlet
                {
                    internal const string Root = "Setup.Outputs.Inlet.";
                    internal const string MainScreen = "Setup.Outputs.Inlet.MainScreen";

                    internal static class Ceiling
                    {
                        internal const string Root = "Setup.Outputs.Inlet.Ceiling.";
                        internal const string Outputs = "Setup.Outputs.Inlet.Ceiling.Outputs";
                        internal const string Control = "Setup.Outputs.Inlet.Ceiling.Control";
                    } // static class Ceiling

                    internal static class DamperDoor
                    {
                        internal const string Root = "Setup.Outputs.Inlet.DamperDoor.";
                        internal const string Outputs = "Setup.Outputs.Inlet.DamperDoor.Outputs";
                        internal const string Control = "Setup.Outputs.Inlet.DamperDoor.Control";
                    } // static class DamperDoor

                    /// <summary>
                    /// The segment Main is a different path from MainDoor below, so
                    /// "Setup.Outputs.Inlet.Main." is not a prefix of the MainDoor keys.
                    /// </summary>
                    internal static class Main
                    {
                        internal const string Root = "Setup.Outputs.Inlet.Main.";
                        internal const string Outputs = "Setup.Outputs.Inlet.Main.Outputs";
                        internal const string Control = "Setup.Outputs.Inlet.Main.Control";
                    } // static class Main
                    internal static class MainDoor
                    {
                        internal const string Root = "Setup.Outputs.Inlet.MainDoor.";
                        internal const string Outputs = "Setup.Outputs.Inlet.MainDoor.Outputs";
                        internal const string Control = "Setup.Outputs.Inlet.MainDoor.Control";
                    } // static class MainDoor
                    internal static class Sidewall
                    {
                        internal const string Root = "Setup.Outputs.Inlet.Sidewall.";
                        internal const string Outputs = "Setup.Outputs.Inlet.Sidewall.Outputs";
                        internal const string Control = "Setup.Outputs.Inlet.Sidewall.Control";
                    } // static class Sidewall

                    internal static class Tunnel
                    {
                        internal const string Root = "Setup.Outputs.Inlet.Tunnel.";
                        internal const string Outputs = "Setup.Outputs.Inlet.Tunnel.Outputs";
                        internal const string Control = "Setup.Outputs.Inlet.Tunnel.Control";
                    } // static class Tunnel
                } // static class Inlet

                /// <summary>
                /// Holds a Backup key and two nested classes, each with only Outputs.
                /// </summary>
                internal static class Miscellaneous
                {
                    internal const string Root = "Setup.Outputs.Miscellaneous.";
                    internal const string MainScreen = "Setup.Outputs.Miscellaneous.MainScreen";
                    internal const string Backup = "Setup.Outputs.Miscellaneous.Backup";
                    internal static class FeederWindow
                    {
                        internal const string Root = "Setup.Outputs.Miscellaneous.FeederWindow.";
                        internal const string Outputs = "Setup.Outputs.Miscellaneous.FeederWindow.Outputs";
                    } // static class FeederWindow

                    internal static class SpareOutput
                    {
                        internal const string Root = "Setup.Outputs.Miscellaneous.SpareOutput.";
                        internal const string Outputs = "Setup.Outputs.Miscellaneous.SpareOutput.Outputs";
                    } // static class SpareOutput
                } // static class Miscellaneous

                /// <summary>
                /// A flat class with its own MainScreen. Its PDSFlushing key is a different string
                /// from Setup.Outputs.Clock.PDSFlushing.Outputs.
                /// </summary>
                internal static class PDSRegulator
                {
                    internal const string Root = "Setup.Outputs.PDSRegulator.";
                    internal const string MainScreen = "Setup.Outputs.PDSRegulator.MainScreen";
                    internal const string PDSFlushing = "Setup.Outputs.PDSRegulator.PDSFlushing";
                    internal const string Outputs = "Setup.Outputs.PDSRegulator.Outputs";
                    internal const string Control = "Setup.Outputs.PDSRegulator.Control";
                } // static class PDSRegulator

                /// <summary>
                /// VariableFan, CoolPad and Sprinklers are single keys. Cool, ExhaustFans, StirFans
                /// and TunnelFans have only Outputs, and HeatZones adds Control.
                /// </summary>
                internal static class Ventilation
                {
                    internal const string Root = "Setup.Outputs.Ventilation.";
                    internal const string MainScreen = "Setup.Outputs.Ventilation.MainScreen";
                    internal const string VariableFan = "Setup.Outputs.Ventilation.VariableFan";
                    /// <summary>
                    /// Compare VentilationSettings.CoolPad below: the same word leads to different
                    /// paths under Setup and under VentilationSettings.
                    /// </summary>
                    internal const string CoolPad = "Setup.Outputs.Ventilation.CoolPad";
                    internal const string Sprinklers = "Setup.Outputs.Ventilation.Sprinklers";

                    internal static class Cool
                    {
                        internal const string Root = "Setup.Outputs.Ventilation.Cool.";
                        internal const string Outputs = "Setup.Outputs.Ventilation.Cool.Outputs";
                    } // static class Cool

                    internal static class ExhaustFans
                    {
                        internal const string Root = "Setup.Outputs.Ventilation.ExhaustFans.";
                        internal const string Outputs = "Setup.Outputs.Ventilation.ExhaustFans.Outputs";
                    } // static class ExhaustFans

                    internal static class HeatZones
                    {
                        internal const string Root = "Setup.Outputs.Ventilation.HeatZones.";
                        internal const string Outputs = "Setup.Outputs.Ventilation.HeatZones.Outputs";
                        internal const string Control = "Setup.Outputs.Ventilation.HeatZones.Control";
                    } // static class HeatZones

                    internal static class StirFans
                    {
                        internal const string Root = "Setup.Outputs.Ventilation.StirFans.";
                        internal const string Outputs = "Setup.Outputs.Ventilation.StirFans.Outputs";
                    } // static class StirFans

                    internal static class TunnelFans
                    {
                        internal const string Root = "Setup.Outputs.Ventilation.TunnelFans.";
                        internal const string Outputs = "Setup.Outputs.Ventilation.TunnelFans.Outputs";
                    } // static class TunnelFans

                } // static class Ventilation

            } // static class Outputs
        } // static class Setup

        /// <summary>
        /// UserLogin is flat, and the admin level keys sit in a nested class.
        /// </summary>
        internal static class UserLevels
        {
            internal const string Root = "UserLevels.";
            internal const string UserLogin = "UserLevels.UserLogin";
            /// <summary>
            /// Three admin keys: Admin, Custom1 and Custom2, all under "UserLevels.UserAdmin.".
            /// </summary>
            internal static class UserAdmin
            {
                internal const string Root = "UserLevels.UserAdmin.";
                internal const string Admin = "UserLevels.UserAdmin.Admin";
                internal const string Custom1 = "UserLevels.UserAdmin.Custom1";
                internal const string Custom2 = "UserLevels.UserAdmin.Custom2";
            } // static class UserAdmin
        } // static class UserLevels

        /// <summary>
        /// Flat keys for settings screens, plus CoolPad and Sprinkler classes that each have
        /// General and Control.
        /// </summary>
        internal static class VentilationSettings
        {
            internal const string Root = "VentilationSettings.";
            internal const string MainScreen = "VentilationSettings.MainScreen";
            internal const string SetTemperatureAndTimer = "VentilationSettings.SetTemperatureAndTimer";
            internal const string StaticPressure = "VentilationSettings.StaticPressure";
            /// <summary>
            /// "VentilationSettings.Cool" is a different path from
            /// "Setup.Outputs.Ventilation.Cool.Outputs", so the two keys never match.
            /// </summary>
            internal const string Cool = "VentilationSettings.Cool";
            internal const string AirspeedAndTunnel = "VentilationSettings.AirspeedAndTunnel";
            internal const string VariableSpeed = "VentilationSettings.VariableSpeed";
            internal const string RhInfluence = "VentilationSettings.RhInfluence";

            /// <summary>
            /// CoolPad and Sprinkler below have the same shape: Root, General and Control.
            /// </summary>
            internal static class CoolPad
            {
                internal const string Root = "VentilationSettings.CoolPad.";
                internal const string General = "VentilationSettings.CoolPad.General";
                internal const string Control = "VentilationSettings.CoolPad.Control";
            } // static class CoolPad

            internal static class Sprinkler
            {
                internal const string Root = "VentilationSettings.Sprinkler.";
                internal const string General = "VentilationSettings.Sprinkler.General";
                internal const string Control = "VentilationSettings.Sprinkler.Control";
            } // static class Sprinkler
        } // static class VentilationSettings
        #endregion
    } // static class Constants
} // namespace Valroza.CT3.UI.Application
