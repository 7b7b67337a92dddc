using System;
using System.Text;

namespace UPnPSniffer
{
    /// <summary>
    /// Conversões entre strings e os buffers de tamanho fixo das estruturas do SDK.
    /// </summary>
    static class Common
    {
        /// <summary>
        /// Texto do buffer até o primeiro NUL.
        /// </summary>
        public static string ByteArrayToString(byte[] prBuffer)
        {
            int fim = Array.IndexOf(prBuffer, (byte)0);
            return Encoding.Default.GetString(prBuffer, 0, fim < 0 ? prBuffer.Length : fim);
        }

        /// <summary>
        /// Buffer de exatamente prLength bytes com os bytes da string, completado com zeros.
        /// </summary>
        public static byte[] StringToByteArray(string prText, int prLength)
        {
            byte[] buffer = new byte[prLength];
            byte[] texto = Encoding.Default.GetBytes(prText);
            Array.Copy(texto, buffer, Math.Min(texto.Length, prLength));
            return buffer;
        }
    }
}
