/*
 * Ties the window's controls to device search, network configuration and camera HTTP calls. A
 * search runs on a worker thread and fills g_deviceList and the list box from the same loop, so a
 * list row index is also an index into g_deviceList. Reading a device's configuration stores it in
 * g_netConfig and enables the write button, so a write always starts from the last successful
 * read. The camera group sends the host box and the shared credentials to Functions and GetRequest
 * and shows their text in txtSaida or lblStatus.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using UPnPSniffer;

namespace BriteTro
{
    public partial class MainForm : Form
    {
        //Variaveis globais privadas
        private ClassConsole g_console = new ClassConsole();
        /// <summary>
        /// Both helpers get the same g_console by ref in the constructor, so their logging and this
        /// form's logging go to one console.
        /// </summary>
        private DH_Search g_search;
        private DH_NetworkConfig g_networkConfig;
        /// <summary>
        /// Written by the search worker and read by btnLerConfig_Click on the UI thread; it starts
        /// empty so a read before any search finds no device.
        /// </summary>
        private List<SDK.DEVICE_NET_INFO_EX> g_deviceList = new List<SDK.DEVICE_NET_INFO_EX>();
        // Última configuração lida, base da gravação
        private SDK.DHDEV_NET_CFG g_netConfig;

        //construtor
        public MainForm()
        {
            InitializeComponent();
            g_search = new DH_Search(ref g_console);
            g_networkConfig = new DH_NetworkConfig(ref g_console);
        }

        /// <summary>
        /// The boxes are read here, on the UI thread, because the worker must not touch controls
        /// directly. The button stays disabled until Pesquisar re-enables it, which stops two
        /// searches from running at once.
        /// </summary>
        private void btnPesquisar_Click(object sender, EventArgs e)
        {
            string ipLocal = txtIpLocal.Text;
            string mascaraLocal = txtMascaraLocal.Text;
            btnPesquisar.Enabled = false;
            lblStatus.Text = "Pesquisando dispositivos...";
            // BeginSearch bloqueia durante toda a pesquisa, por isso roda fora da thread da janela
            Thread pesquisa = new Thread(() => Pesquisar(ipLocal, mascaraLocal));
            // As a background thread it does not keep the process alive if the window closes
            // mid-search.
            pesquisa.IsBackground = true;
            pesquisa.Start();
        }

        /// <summary>
        /// Runs on the worker thread and changes controls only through
        /// Functions.SetControlPropertyValue, which can be called from a worker thread. The three
        /// updates after the try/catch run on success and on failure, so the button always comes
        /// back. After an exception, linhas is still empty, so the list box is cleared.
        /// </summary>
        private void Pesquisar(string prMyIp, string prMyMask)
        {
            List<SDK.DEVICE_NET_INFO_EX> deviceList;
            List<string> linhas = new List<string>();
            string status;
            try
            {
                g_search.BeginSearch(prMyIp, prMyMask, out deviceList);
                // A null list from BeginSearch becomes an empty one, so the count and later index
                // checks work.
                g_deviceList = deviceList ?? new List<SDK.DEVICE_NET_INFO_EX>();
                foreach (SDK.DEVICE_NET_INFO_EX device in g_deviceList)
                {
                    linhas.Add(Common.ByteArrayToString(device.szIP) + "   " + Common.ByteArrayToString(device.szMac) + "   " + Common.ByteArrayToString(device.szDeviceType) + (device.outOfRange ? "   (fora da faixa)" : ""));
                }
                status = g_deviceList.Count + " dispositivo(s) encontrado(s)";
            }
            catch (Exception ex)
            {
                g_console.WriteInConsole(ex.ToString());
                status = "Erro na pesquisa: " + ex.Message;
            }
            Functions.SetControlPropertyValue(lstDispositivos, "DataSource", linhas);
            Functions.SetControlPropertyValue(lblStatus, "Text", status);
            Functions.SetControlPropertyValue(btnPesquisar, "Enabled", true);
        }

        private void btnLerConfig_Click(object sender, EventArgs e)
        {
            int indice = lstDispositivos.SelectedIndex;
            // Covers both no selection (-1) and an index past the stored list.
            if (indice < 0 || indice >= g_deviceList.Count)
            {
                lblStatus.Text = "Selecione um dispositivo da pesquisa";
                return;
            }
            SDK.DEVICE_NET_INFO_EX device = g_deviceList[indice];
            SDK.DHDEV_NET_CFG netConfig = new SDK.DHDEV_NET_CFG();
            g_networkConfig.GetDeviceNetworkConfig(ref netConfig, txtUsuario.Text, txtSenha.Text, Common.ByteArrayToString(device.szIP), (UInt16)device.nPort);
            // Uma leitura que falha deixa os dados como foram passados, sem stEtherNet
            if (netConfig.stEtherNet == null)
            {
                lblStatus.Text = "Não foi possível ler a configuração de rede";
                return;
            }
            // The read is stored only after the check above, so a failed read keeps the previous
            // base for writing.
            g_netConfig = netConfig;
            string[] octetos = Common.ByteArrayToString(netConfig.stEtherNet[0].sDevIPAddr).Split('.');
            TextBox[] caixas = { txtIp1, txtIp2, txtIp3, txtIp4 };
            for (int i = 0; i < caixas.Length; i++)
            {
                caixas[i].Text = i < octetos.Length ? octetos[i] : "";
            }
            txtMascara.Text = Common.ByteArrayToString(netConfig.stEtherNet[0].sDevIPMask);
            txtGateway.Text = Common.ByteArrayToString(netConfig.stEtherNet[0].sGatewayIP);
            // Bit 1 (0x02) de bValid é o DHCP
            chkDhcp.Checked = (netConfig.stEtherNet[0].bValid & 0x02) != 0;
            // Writing is enabled only here, because SetDeviceNetworkConfig needs g_netConfig as
            // its base. For example, bValid 0x05 leaves DHCP unchecked and 0x07 checks it.
            btnGravarConfig.Enabled = true;
            lblStatus.Text = "Configuração de rede lida";
        }

        private void btnGravarConfig_Click(object sender, EventArgs e)
        {
            // TrataValor returns null when any octet is empty or rejected, so "192", "168", "1",
            // "255" shows "IP inválido!".
            string novoIp = Functions.TrataValor(txtIp1.Text, txtIp2.Text, txtIp3.Text, txtIp4.Text);
            if (novoIp == null)
            {
                lblStatus.Text = "IP inválido!";
                return;
            }
            // The mask and gateway go through as typed. DHCP is sent as 1 or 0, and 1 sets bit
            // 0x02, turning bValid 0x05 into 0x07. The result is shown as True or False.
            bool resultado = g_networkConfig.SetDeviceNetworkConfig(g_netConfig, novoIp, txtMascara.Text, txtGateway.Text, (byte)(chkDhcp.Checked ? 1 : 0), txtUsuario.Text, txtSenha.Text);
            lblStatus.Text = "Configuração gravada: " + resultado;
        }

        private void btnPing_Click(object sender, EventArgs e)
        {
            lblStatus.Text = Functions.PingCamera(txtHost.Text) ? "Câmera acessível" : "Câmera inacessível";
        }

        private void btnVideoPrincipal_Click(object sender, EventArgs e)
        {
            MostrarVideo(0);
        }

        private void btnVideoExtra_Click(object sender, EventArgs e)
        {
            MostrarVideo(1);
        }

        /// <summary>
        /// Mode 0 shows the main stream and mode 1 the extra one, each as "Campo: valor" lines.
        /// </summary>
        private void MostrarVideo(int modo)
        {
            try
            {
                txtSaida.Text = Functions.VideoInfoData(txtHost.Text, txtUsuario.Text, txtSenha.Text, modo);
            }
            catch (Exception)
            {
                // VideoInfoData falha quando a câmera não responde com os campos de vídeo
                txtSaida.Text = "Não foi possível ler o vídeo da câmera";
            }
        }

        private void btnEnviar_Click(object sender, EventArgs e)
        {
            // The command is sent as typed, for example "&Encode[0].MainFormat[0].Video.FPS=12".
            // The reply is "OK" or "ErroConexao", followed by CRLF.
            txtSaida.Text = GetRequest.SetFunction(txtHost.Text, txtUsuario.Text, txtSenha.Text, txtComando.Text);
        }
    }
}
