/*
 * Sends an HTTP GET with Basic authentication and returns the response body as text, or the marker
 * "ErroConexao" on any failure. SetFunction builds a configuration-set URL for a host from this
 * and appends a CRLF to whatever comes back.
 */
using System;
using System.Text;
using System.Net;
using System.IO;

namespace BriteTro
{
    class GetRequest
    {
        public string GetFunction(string url, string user, string password)
        {
            System.Net.WebRequest req;
            System.Net.WebResponse resp = null;
            System.IO.Stream stream;
            string credentials;
            System.IO.StreamReader sr;
            string retorno;
            try
            {
                // The second argument tells Uri that the string is already escaped.
                Uri uri = new Uri(url, true);
                req = System.Net.WebRequest.Create(uri);
                req.Method = "GET";
                // The header value is "user:password" in UTF-8, encoded as Base64; for example
                // "a:b" becomes "YTpi".
                credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));

                req.Headers.Add("Authorization", "Basic " + credentials);
                // The limit is 5000 ms.
                req.Timeout = 5000;
                resp = req.GetResponse();
                stream = resp.GetResponseStream();
                sr = new System.IO.StreamReader(stream);
                retorno = sr.ReadToEnd();
                sr.Close();
                stream.Close();
            }
            catch
            {
                // Every failure, including an HTTP error status or a host that doesn't form a URL,
                // becomes this marker, which parserResposta passes through unchanged.
                retorno = "ErroConexao";
            }
            finally
            {
                // Closing the response also frees the connection when reading the body failed.
                if (resp != null)
                    resp.Close();
            }
            return retorno;
        }
        public static string SetFunction(string host, string user, string password, string command)
        {
            GetRequest getRequest;
            string resposta = null;
            getRequest = new GetRequest();
            // command is appended directly after "action=setConfig", so it must begin with "&", as
            // in "&Key=Value".
            resposta = getRequest.GetFunction("http://" + host + "/cgi-bin/configManager.cgi?action=setConfig" + command, user, password);
            // The CRLF is added to error markers too, so callers can concatenate several replies
            // line by line.
            resposta += "\r\n";
            return resposta;
        }
    }
}
