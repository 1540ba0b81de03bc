// Stand-in for the Umeng plug-in's game analytics (GA): pay and level reports, recorded nowhere.
namespace Umeng
{
    public class GA : Analytics
    {
        public enum PaySource { 移动 }

        public static void Pay(double cash, PaySource source, double coin) { }
        public static void StartLevel(string level) { }
        public static void FailLevel(string level) { }
        public static void FinishLevel(string level) { }
    }
}
