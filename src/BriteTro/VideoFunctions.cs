using System;

namespace BriteTro
{
    class VideoFunctions
    {
        /// <summary>
        /// Pede à câmera a configuração de codificação de vídeo e devolve o texto da resposta, uma
        /// linha table.Encode[0].MainFormat[0].Video.&lt;campo&gt;=&lt;valor&gt; (e ExtraFormat[0]) por
        /// campo, terminada em CRLF, ou "ErroConexao".
        /// </summary>
        public static string GetVideoEncodeConfig(string host, string user, string pass)
        {
            GetRequest getRequest = new GetRequest();
            return getRequest.GetFunction("http://" + host + "/cgi-bin/configManager.cgi?action=getConfig&name=Encode", user, pass);
        }
    }
}
