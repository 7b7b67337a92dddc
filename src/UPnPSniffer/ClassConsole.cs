using System;

namespace UPnPSniffer
{
    /// <summary>
    /// Console compartilhado: a janela cria um e o passa por ref para DH_Search e DH_NetworkConfig.
    /// </summary>
    public class ClassConsole
    {
        public void WriteInConsole(string prText)
        {
            Console.WriteLine(prText);
        }
    }
}
