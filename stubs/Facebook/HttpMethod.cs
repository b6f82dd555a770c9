// Stand-in for the Facebook SDK for Unity (Facebook.HttpMethod).
namespace Facebook
{
    public enum HttpMethod
    {
        GET,
        POST
    }
}
