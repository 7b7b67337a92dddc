using System;

namespace UPnPSniffer
{
    /// <summary>
    /// Thin wrapper pairing CLIENT_Init with CLIENT_Cleanup. Every successful InitSDK is expected
    /// to be followed by ExitSDK.
    /// </summary>
    class DH_SDKControl
    {
        private IntPtr g_userData = IntPtr.Zero;

        //construtor
        public DH_SDKControl(IntPtr prUserData)
        {
            // Passed to CLIENT_Init as dwUser and handed back to the disconnect callback.
            this.g_userData = prUserData;
        }

        /// <summary>
        /// Função que inicia o SDK para poder começar a fazer chamadas ao Device
        /// </summary>
        /// <returns>Boolean</returns>
        public bool InitSDK(SDK.fDisConnect CallBackFx)
        {
            bool result = false;
            result = SDK.CLIENT_Init(CallBackFx, this.g_userData);

            return result;
        }

        /// <summary>
        /// Realiza a limpeza das variaveis globais desse device no SDK
        /// </summary>
        public void ExitSDK()
        {
            // Tears down the whole SDK for the process, not only this device, so overlapping
            // sessions would affect each other.
            SDK.CLIENT_Cleanup();
        }
    }
}
