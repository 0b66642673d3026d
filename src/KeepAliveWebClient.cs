/*
 * Extends WebClient so each HTTP request goes out without keep-alive or an Expect: 100-continue
 * handshake, and wraps download and upload calls in a retry loop. The public methods funnel into
 * GetRobustly, passing either the base UploadValues or Getter, which builds a GET URL through
 * BuildQueryString. Results come back as raw bytes or as text decoded with Encoding.Default rather
 * than any charset the response declares.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;

public sealed class KeepAliveWebClient : WebClient
{
    protected override WebRequest GetWebRequest(Uri address)
    {
        WebRequest lWebRequest = base.GetWebRequest(address);
        // Only HttpWebRequest exposes these settings; other request types are returned unchanged.
        // Expect100Continue is set on the request's ServicePoint, not on the request itself.
        if (lWebRequest is HttpWebRequest)
        {
            (lWebRequest as HttpWebRequest).KeepAlive = false;
            (lWebRequest as HttpWebRequest).ServicePoint.Expect100Continue = false;
        }
        return lWebRequest;
    }

    public static string BuildQueryString(NameValueCollection args)
    {
        if (args.Count > 0)
        {
            // Values are URL-encoded but keys are not, so a key a with value "x y" gives ?a=x+y.
            // An empty collection yields an empty string with no question mark.
            return "?" + string.Join("&", args.AllKeys.ToList().ConvertAll((key) => key + "=" + HttpUtility.UrlEncode(args[key])));
        }
        else
        {
            return string.Empty;
        }
    }

    public byte[] DownloadBytesWithRetry(Func<string, string, NameValueCollection, byte[]> getFunction, string url, string fileName, NameValueCollection parameters)
    {
        // Fixed policy of three attempts 5000 ms apart, with the caller choosing the request
        // function.
        return GetRobustly(getFunction, url, fileName, parameters, 3, 5000);
    }

    /// <summary>
    /// Only NameResolutionFailure is retried, and any other WebException propagates at once.
    /// Negative arguments fall back to 3 attempts and 5000 ms, and zero attempts to one. The sleep
    /// also follows the last attempt, so the defaults wait 15 s before the last error is rethrown.
    /// </summary>
    private byte[] GetRobustly(Func<string, string, NameValueCollection, byte[]> getFunction, string url, string fileName, NameValueCollection parameters, int maxRetries, int retryInterval)
    {
        if (maxRetries < 0)
        {
            maxRetries = 3;
        }
        else if (maxRetries == 0)
        {
            maxRetries = 1;
        }
        if (retryInterval < 0)
        {
            retryInterval = 5000;
        }

        WebException lWebException = null;
        // maxRetries is at least one here, so the loop runs and lWebException is set before the
        // final throw is reached.
        for (int i = 0; i < maxRetries; i++)
        {
            try
            {
                return getFunction(url, fileName, parameters);
            }
            catch (WebException ex)
            {
                lWebException = ex;
                if (ex.Status != WebExceptionStatus.NameResolutionFailure)
                {
                    throw;
                }

                Thread.Sleep(retryInterval);
                continue;
            }
        }
        throw lWebException;
    }

    private byte[] Getter(string url, string fileName, NameValueCollection parameters)
    {
        return DownloadData(url + BuildQueryString(parameters));
    }

    public string DownloadStringWithRetry(string url, NameValueCollection parameters, int maxRetries, int retryInterval)
    {
        // Getter sends a GET with the query string appended to url.
        byte[] lData = GetRobustly(Getter, url, string.Empty, parameters, maxRetries, retryInterval);
        return System.Text.Encoding.Default.GetString(lData);
    }

    public byte[] UploadValuesWithRetry(string url, string fileName, NameValueCollection parameters, int maxRetries, int retryInterval)
    {
        // The fileName argument lands in the method parameter of UploadValues, so it must be an
        // HTTP verb; UploadValuesAsString passes POST.
        return GetRobustly(UploadValues, url, fileName, parameters, maxRetries, retryInterval);
    }

    public string UploadValuesAsString(string url, NameValueCollection parameters)
    {
        byte[] lData = UploadValuesWithRetry(url, "POST", parameters, 3, 5000);
        return System.Text.Encoding.Default.GetString(lData);
    }
}
