// Stand-in for the Chartboost SDK (ChartboostSDK.CBImpressionError): why an ad could not be loaded.
namespace ChartboostSDK
{
    public enum CBImpressionError
    {
        Internal,
        NoAdFound
    }
}
