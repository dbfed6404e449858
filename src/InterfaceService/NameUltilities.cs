namespace InterfaceService.Services
{
    public static class NameUltilities
    {
        public static string FixName(this string name) => name;
        public static string RevertFixName(this string slug) => slug;
        public static string GetTournamentName(string title) => title;
        public static string GetDeckTitleWithOutTournament(string title) => title;
    }
}
