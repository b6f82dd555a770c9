// Stand-in for the Facebook SDK for Unity (Facebook.OGActionType): the action of an app request.
namespace Facebook
{
    public class OGActionType
    {
    }
}
