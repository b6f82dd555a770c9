// Stand-in for the Chartboost SDK (ChartboostSDK.CBLocation): a named place where an ad is shown.
namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation LevelComplete = new CBLocation("Level Complete");

        private readonly string m_name;

        private CBLocation(string name)
        {
            m_name = name;
        }

        public override string ToString()
        {
            return m_name;
        }
    }
}
