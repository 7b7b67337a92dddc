/*
 * Static helpers for a program that talks to network cameras over HTTP: they cut values out of
 * key=value text replies, check that four octet strings make a usable IPv4 address, build a short
 * video-settings summary from encode configuration text, ping a host, and set WinForms control
 * properties from any thread. VideoInfoData calls VideoInfoDataFunction five times, and each call
 * fetches the configuration again through VideoFunctions. parserResposta hands back any reply
 * containing "Erro" unchanged, so error markers from GetRequest reach the caller as they are.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Net.NetworkInformation;

namespace BriteTro
{
    class Functions
    {
        public static string parserResposta(string entrada, string campo, string finalizador)
        {

            // Any occurrence of "Erro" anywhere in the reply takes this branch, not just a leading
            // marker.
            if (entrada.Contains("Erro"))
            {
                return entrada;
            }
            else
            {
                string aux;
                // The terminator is searched from the field's first occurrence onward, so an
                // earlier terminator is skipped. If campo is absent, IndexOf returns -1 and
                // Substring throws ArgumentOutOfRangeException.
                aux = entrada.Substring(entrada.IndexOf(campo));
                // Example: entrada "a=12;" with campo "a" and finalizador ";" gives start 0+1+1=2,
                // length 4-0-1-1=2, so the result is "12".
                return entrada.Substring(entrada.IndexOf(campo) + campo.Length + 1, aux.IndexOf(finalizador) - aux.IndexOf(campo) - campo.Length - 1);
            }
        }

        /// <summary>
        /// Returns the dotted address, or null when any part is not an integer, is out of range, or
        /// the address is loopback.
        /// </summary>
        public static string TrataValor(string MTip1, string MTip2, string MTip3, string MTip4)
        {
            int digito1, digito2, digito3, digito4;
            string valor = null;
            Boolean invalido = false;
            // Testa se o ip é valido e se todo são números
            try
            {
                digito1 = int.Parse(MTip1);
                digito2 = int.Parse(MTip2);
                digito3 = int.Parse(MTip3);
                digito4 = int.Parse(MTip4);
                valor = digito1.ToString() + "." + digito2.ToString() + "." + digito3.ToString() + "." + digito4.ToString();
                // Teste para ver se o IP é válido
                try
                {
                    // The first octet must be 1 to 223, the middle two 0 to 255 and the last 0 to
                    // 254. The throw only routes into the inner catch, which has the same effect
                    // as the outer one.
                    if ((digito1 < 1) || (digito1 > 223) || (digito2 < 0) || (digito2 > 255) || (digito3 < 0) || (digito3 > 255) || (digito4 < 0) || (digito4 > 254) || (valor == "127.0.0.1"))
                        throw new Exception();
                }
                catch
                {
                    invalido = true;
                }
            }
            catch
            {
                invalido = true;
            }

            if (!invalido)
            {
                return valor;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Example: "id=7&amp;x" with start "id=" and finish "&amp;" gives a position of 0+3=3 and
        /// a remainder of "7&amp;x", so the result is "7". If finishString does not follow,
        /// Substring gets -1 and throws.
        /// </summary>
        public static string ExtractData(string fullString, string startString, string finishString)
        {
            string _ret = null;
            string _preretval = null;
            int _startPos = 0;
            int _finishPos = 0;

            if (fullString.Contains(startString))
            {
                _startPos = fullString.IndexOf(startString);
                _startPos = _startPos + startString.Length;
                _preretval = fullString.Substring(_startPos);
                _finishPos = _preretval.IndexOf(finishString);
                _ret = _preretval.Substring(0, _finishPos);
            }
            else
            {
                _ret = null;
            }
            return _ret;
        }
        /// <summary>
        /// modo 0 reads the main stream settings and any other value reads the extra stream. The
        /// result has one "title value" line per setting, with the resolution on a single line.
        /// </summary>
        public static string VideoInfoData(string host, string user, string pass, int modo)
        {
            string valor = null;
            string largura = null;
            valor = VideoInfoDataFunction(host, user, pass, "Encoder: ", "Compression", modo);
            valor += VideoInfoDataFunction(host, user, pass, "FPS: ", "FPS", modo);
            valor += VideoInfoDataFunction(host, user, pass, "Bit-Rate: ", "BitRate", modo);
            largura = VideoInfoDataFunction(host, user, pass, "Resolução: ", "Width", modo);
            // The CRLF is dropped from the width line so the height joins it, for example
            // "Resolução: 1920" plus "x1080\r\n". A missing width key leaves largura null and this
            // line throws.
            valor += largura.Substring(0, largura.Length - 2);
            valor += VideoInfoDataFunction(host, user, pass, "x", "Height", modo);
            return valor;
        }

        /// <summary>
        /// Returns title, the raw value and CRLF, or null when host is null or the key is absent.
        /// </summary>
        public static string VideoInfoDataFunction(string host, string user, string pass, string title, string tipo, int modo)
        {
            string fullText = null;
            string dadoPesquisado = null;
            string dadoProcessado = null;
            string valor = null;
            int startPos;
            if (modo == 0)
            {
                dadoPesquisado = "table.Encode[0].MainFormat[0].Video." + tipo + "=";
            }
            else
            {
                dadoPesquisado = "table.Encode[0].ExtraFormat[0].Video." + tipo + "=";
            }
            if (host != null)
            {
                fullText = VideoFunctions.GetVideoEncodeConfig(host, user, pass);
                if (fullText.Contains(dadoPesquisado))
                {
                    startPos = fullText.IndexOf(dadoPesquisado);
                    dadoProcessado = fullText.Substring(startPos + dadoPesquisado.Length);
                    // The value runs up to the next CRLF. A key on the last line without a
                    // trailing CRLF makes Substring throw.
                    startPos = dadoProcessado.IndexOf("\r\n");
                    valor = dadoProcessado.Substring(0, startPos);
                    valor = title + valor + "\r\n";
                    return valor;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        public static bool PingCamera(string host)
        {
            string hostname = null;
            Ping pinger = new Ping();

            try
            {
                Uri uri = new Uri("http://" + host);

                hostname = uri.Host;

                // Timeout is 1000 ms. Exceptions such as an unresolvable name, or a host that
                // doesn't form a URL, count as unreachable.
                PingReply reply = pinger.Send(hostname, 1000);
                if (reply.Status == IPStatus.Success)
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
            finally
            {
                pinger.Dispose();
            }
        }

        delegate void SetControlValueCallback(Control oControl, string propName, Object propValue);

        /// <summary>
        /// Off the UI thread, the call re-enters itself on the control's thread through a blocking
        /// Invoke. On that thread it matches property names case-insensitively.
        /// </summary>
        public static void SetControlPropertyValue(Control oControl, string propName, Object propValue)
        {
            if (oControl.InvokeRequired)
            {
                SetControlValueCallback d = new SetControlValueCallback(SetControlPropertyValue);
                oControl.Invoke(d, new object[] { oControl, propName, propValue });
            }
            else
            {
                Type t = oControl.GetType();
                PropertyInfo[] props = t.GetProperties();
                foreach (PropertyInfo p in props)
                {
                    // There is no break, so every property whose upper-cased name matches is set.
                    // SetValue throws if the value's type does not fit.
                    if (p.Name.ToUpper() == propName.ToUpper())
                    {
                        p.SetValue(oControl, propValue, null);
                    }
                }
            }
        }
    }
}
