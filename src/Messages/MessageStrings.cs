// Stand-in for the program's hidden localized messages: the real texts are not decoded here.
// Each LocalizedTextNN() returns its own name.

namespace Messages
{
    internal static class MessageStrings
    {
        public static string LocalizedText01() { return nameof(LocalizedText01); }

        public static string LocalizedText02() { return nameof(LocalizedText02); }

        public static string LocalizedText04() { return nameof(LocalizedText04); }

        public static string LocalizedText05() { return nameof(LocalizedText05); }

        public static string LocalizedText06() { return nameof(LocalizedText06); }

        public static string LocalizedText07() { return nameof(LocalizedText07); }

        public static string LocalizedText08() { return nameof(LocalizedText08); }

        public static string LocalizedText10() { return nameof(LocalizedText10); }

        public static string LocalizedText11() { return nameof(LocalizedText11); }

        public static string LocalizedText12() { return nameof(LocalizedText12); }

        public static string LocalizedText13() { return nameof(LocalizedText13); }

        public static string LocalizedText14() { return nameof(LocalizedText14); }

        public static string LocalizedText15() { return nameof(LocalizedText15); }

        public static string LocalizedText16() { return nameof(LocalizedText16); }

        public static string LocalizedText17() { return nameof(LocalizedText17); }

        public static string LocalizedText18() { return nameof(LocalizedText18); }

        public static string LocalizedText20() { return nameof(LocalizedText20); }

        public static string LocalizedText21() { return nameof(LocalizedText21); }

        public static string LocalizedText22() { return nameof(LocalizedText22); }

        public static string LocalizedText23() { return nameof(LocalizedText23); }

        public static string LocalizedText24() { return nameof(LocalizedText24); }

        public static string LocalizedText25() { return nameof(LocalizedText25); }

        public static string LocalizedText26() { return nameof(LocalizedText26); }

        public static string LocalizedText27() { return nameof(LocalizedText27); }
    }
}
