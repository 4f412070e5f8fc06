// Stands in for the GameAnalytics plug-in: only its namespace, as nothing of it is called.
namespace GameAnalyticsSDK
{
    public class GameAnalytics
    {
    }
}
