/*
 * Wraps WebClient so that downloads and form uploads are retried when the host name cannot be
 * resolved, while any other web error is rethrown at once. Every public resilient method funnels
 * into the private resilientAct, passing it a delegate that does one attempt: either a GET built
 * from the address plus an encoded query string, or UploadValues with the given method. Overloads
 * fill in the default retry count and delay, and the string variants decode the returned bytes
 * with the platform default encoding.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;


namespace Downloader.Tools
{
    public class ResilientWebClient : WebClient
    {
        private const int defaultMaxResiliteRetries = 3;
        private const int defaultDeayTimeBetweenRetries = 5 * 1000;
        private const string defaultMethod = "POST";

        /// <summary>
        /// Only positive values are applied to each request, so -1 or 0 leaves the WebRequest's own
        /// timeout in place.
        /// </summary>
        public int timeout = -1;
        
        // Override the GetWebRequest method
        protected override WebRequest GetWebRequest(Uri address)
        {
            var result = base.GetWebRequest(address);
            if( timeout > 0 )
                result.Timeout = timeout;

            // With keep-alive off, each request uses its own connection, and with
            // Expect100Continue off, a POST body is sent without first waiting for a 100-Continue
            // reply.
            if (result is HttpWebRequest)
            {
                (result as HttpWebRequest).KeepAlive = false;
                (result as HttpWebRequest).ServicePoint.Expect100Continue = false;
            }
            return result;
        }

        public static string toQueryString( NameValueCollection nvc )
        {
            // Keys and values are URL-encoded, so a collection holding a="x y" yields "?a=x+y"; an
            // empty collection yields an empty string, leaving the address unchanged.
            if (nvc.Count != 0)
                return "?" + string.Join("&", Array.ConvertAll(nvc.AllKeys, key => string.Format("{0}={1}", HttpUtility.UrlEncode(key), HttpUtility.UrlEncode(nvc[key]))));
            return string.Empty;
        }

        /// <summary>
        /// The public overload always applies the defaults of 3 attempts with a 5000 ms pause.
        /// </summary>
        public Byte[] resilientAct( Func<string, string, NameValueCollection, Byte[]> func , string address, string method, NameValueCollection data)
        {
            return resilientAct(func, address, method, data, defaultMaxResiliteRetries, defaultDeayTimeBetweenRetries);
        }

        private Byte[] resilientAct(Func<string, string, NameValueCollection, Byte[]> func, string address, string method, NameValueCollection data, int maxResiliteRetries, int delayTimeBetweenRetries)
        {
            // Negative limits fall back to the defaults, while zero retries still make one attempt.
            if(maxResiliteRetries < 0)
                maxResiliteRetries = defaultMaxResiliteRetries;
            else if (maxResiliteRetries == 0)
                maxResiliteRetries = 1;

            if (delayTimeBetweenRetries < 0)
                delayTimeBetweenRetries = defaultDeayTimeBetweenRetries;

            bool retryWithSyatemProxy = false;
            WebException lastWebException = null;
            // The loop counts attempts, not retries, so with the default of 3 the delegate runs at
            // most three times.
            for (int i = 0; i < maxResiliteRetries; ++i)
            {
                try
                {
                    return func(address, method, data);
                }
                catch (WebException e)
                {
                    DebugLog.writeLine("resilientAct, atempt " + i.ToString() + " got an exception: " + e.ToString());
                    lastWebException = e;

                    // Only NameResolutionFailure leads to another attempt; every other status ends
                    // the call by rethrowing with the original stack trace.
                    switch (e.Status)
                    {
                        case WebExceptionStatus.NameResolutionFailure:
                            //Some systems need System proxy for some websites.
                            if(!retryWithSyatemProxy)
                            {
                                // The proxy is set on this client, not on a single request, so it
                                // stays in effect for later calls too. The flag is local, so each
                                // new call may set it again.
                                Proxy = WebRequest.GetSystemWebProxy();
                                retryWithSyatemProxy = true;
                            }

                            Thread.Sleep(delayTimeBetweenRetries);
                            break;

                        default:
                            throw;                           
                    }
                }
            }

            // This is reached only when every attempt failed with NameResolutionFailure. The loop
            // runs at least once, so the exception is never null here.
            throw lastWebException;
        }

        /// <summary>
        /// The method argument is ignored; the delegate shape matches UploadValues so both can
        /// share resilientAct.
        /// </summary>
        private Byte[] downloadData( string address, string method, NameValueCollection data )
        {
            return this.DownloadData( address + toQueryString(data) );
        }

        public Byte[] resilientDownloadData(string address, NameValueCollection data, int maxResiliteRetries, int delayTimeBetweenRetries)
        {
            return resilientAct(downloadData,  address, "GET", data, maxResiliteRetries, delayTimeBetweenRetries);
        }

        public Byte[] resilientDownloadData(string address, NameValueCollection data )
        {
            return resilientDownloadData(address, data, defaultMaxResiliteRetries, defaultDeayTimeBetweenRetries );
        }

        public Byte[] resilientDownloadData(string address)
        {
            return resilientDownloadData(address, new NameValueCollection() );
        }

        public string resilientDownloadString(string address, NameValueCollection data, int maxResiliteRetries, int delayTimeBetweenRetries)
        {
            Byte[] returnedData = resilientDownloadData(address, data, maxResiliteRetries, delayTimeBetweenRetries);
            // Encoding.Default is the platform default, so non-ASCII text may decode differently
            // from one machine to another.
            return System.Text.Encoding.Default.GetString(returnedData);
        }

        public string resilientDownloadString(string address, NameValueCollection data)
        {
            return resilientDownloadString(address, data, defaultMaxResiliteRetries, defaultDeayTimeBetweenRetries);
        }

        public string resilientDownloadString(string address)
        {
            return resilientDownloadString(address, new NameValueCollection() );
        }

        public byte[] resilientUploadValues(string address, string method, NameValueCollection data, int maxResiliteRetries, int delayTimeBetweenRetries)
        {
            return resilientAct(UploadValues, address, method, data, maxResiliteRetries, delayTimeBetweenRetries);
        }
        
        /// <summary>
        /// Sends the form with "POST" and the default retry settings, then decodes the reply the
        /// same way as resilientDownloadString.
        /// </summary>
        public string resilientUploadValues(string address, NameValueCollection data)
        {
            Byte[] returnedData = resilientUploadValues(address, defaultMethod, data, defaultMaxResiliteRetries, defaultDeayTimeBetweenRetries);
            return System.Text.Encoding.Default.GetString(returnedData);
        }
    }
}
