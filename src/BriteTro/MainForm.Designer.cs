namespace BriteTro
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblUsuario = new System.Windows.Forms.Label();
            this.txtUsuario = new System.Windows.Forms.TextBox();
            this.lblSenha = new System.Windows.Forms.Label();
            this.txtSenha = new System.Windows.Forms.TextBox();
            this.grpPesquisa = new System.Windows.Forms.GroupBox();
            this.lblIpLocal = new System.Windows.Forms.Label();
            this.txtIpLocal = new System.Windows.Forms.TextBox();
            this.lblMascaraLocal = new System.Windows.Forms.Label();
            this.txtMascaraLocal = new System.Windows.Forms.TextBox();
            this.btnPesquisar = new System.Windows.Forms.Button();
            this.lstDispositivos = new System.Windows.Forms.ListBox();
            this.grpRede = new System.Windows.Forms.GroupBox();
            this.btnLerConfig = new System.Windows.Forms.Button();
            this.lblIp = new System.Windows.Forms.Label();
            this.txtIp1 = new System.Windows.Forms.TextBox();
            this.txtIp2 = new System.Windows.Forms.TextBox();
            this.txtIp3 = new System.Windows.Forms.TextBox();
            this.txtIp4 = new System.Windows.Forms.TextBox();
            this.lblMascara = new System.Windows.Forms.Label();
            this.txtMascara = new System.Windows.Forms.TextBox();
            this.lblGateway = new System.Windows.Forms.Label();
            this.txtGateway = new System.Windows.Forms.TextBox();
            this.chkDhcp = new System.Windows.Forms.CheckBox();
            this.btnGravarConfig = new System.Windows.Forms.Button();
            this.grpCamera = new System.Windows.Forms.GroupBox();
            this.lblHost = new System.Windows.Forms.Label();
            this.txtHost = new System.Windows.Forms.TextBox();
            this.btnPing = new System.Windows.Forms.Button();
            this.btnVideoPrincipal = new System.Windows.Forms.Button();
            this.btnVideoExtra = new System.Windows.Forms.Button();
            this.lblComando = new System.Windows.Forms.Label();
            this.txtComando = new System.Windows.Forms.TextBox();
            this.btnEnviar = new System.Windows.Forms.Button();
            this.txtSaida = new System.Windows.Forms.TextBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.grpPesquisa.SuspendLayout();
            this.grpRede.SuspendLayout();
            this.grpCamera.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpPesquisa
            // 
            this.grpPesquisa.Controls.Add(this.lblIpLocal);
            this.grpPesquisa.Controls.Add(this.txtIpLocal);
            this.grpPesquisa.Controls.Add(this.lblMascaraLocal);
            this.grpPesquisa.Controls.Add(this.txtMascaraLocal);
            this.grpPesquisa.Controls.Add(this.btnPesquisar);
            this.grpPesquisa.Controls.Add(this.lstDispositivos);
            this.grpPesquisa.Location = new System.Drawing.Point(12, 45);
            this.grpPesquisa.Name = "grpPesquisa";
            this.grpPesquisa.Size = new System.Drawing.Size(600, 185);
            this.grpPesquisa.Text = "Pesquisa de dispositivos";
            // 
            // grpRede
            // 
            this.grpRede.Controls.Add(this.btnLerConfig);
            this.grpRede.Controls.Add(this.lblIp);
            this.grpRede.Controls.Add(this.txtIp1);
            this.grpRede.Controls.Add(this.txtIp2);
            this.grpRede.Controls.Add(this.txtIp3);
            this.grpRede.Controls.Add(this.txtIp4);
            this.grpRede.Controls.Add(this.lblMascara);
            this.grpRede.Controls.Add(this.txtMascara);
            this.grpRede.Controls.Add(this.lblGateway);
            this.grpRede.Controls.Add(this.txtGateway);
            this.grpRede.Controls.Add(this.chkDhcp);
            this.grpRede.Controls.Add(this.btnGravarConfig);
            this.grpRede.Location = new System.Drawing.Point(12, 240);
            this.grpRede.Name = "grpRede";
            this.grpRede.Size = new System.Drawing.Size(600, 125);
            this.grpRede.Text = "Configuração de rede";
            // 
            // grpCamera
            // 
            this.grpCamera.Controls.Add(this.lblHost);
            this.grpCamera.Controls.Add(this.txtHost);
            this.grpCamera.Controls.Add(this.btnPing);
            this.grpCamera.Controls.Add(this.btnVideoPrincipal);
            this.grpCamera.Controls.Add(this.btnVideoExtra);
            this.grpCamera.Controls.Add(this.lblComando);
            this.grpCamera.Controls.Add(this.txtComando);
            this.grpCamera.Controls.Add(this.btnEnviar);
            this.grpCamera.Controls.Add(this.txtSaida);
            this.grpCamera.Location = new System.Drawing.Point(12, 375);
            this.grpCamera.Name = "grpCamera";
            this.grpCamera.Size = new System.Drawing.Size(600, 255);
            this.grpCamera.Text = "Câmera (HTTP)";
            // 
            // lblUsuario
            // 
            this.lblUsuario.Location = new System.Drawing.Point(12, 15);
            this.lblUsuario.Name = "lblUsuario";
            this.lblUsuario.Size = new System.Drawing.Size(70, 20);
            this.lblUsuario.Text = "Usuário:";
            // 
            // txtUsuario
            // 
            this.txtUsuario.Location = new System.Drawing.Point(85, 12);
            this.txtUsuario.Name = "txtUsuario";
            this.txtUsuario.Size = new System.Drawing.Size(120, 20);
            // 
            // lblSenha
            // 
            this.lblSenha.Location = new System.Drawing.Point(225, 15);
            this.lblSenha.Name = "lblSenha";
            this.lblSenha.Size = new System.Drawing.Size(60, 20);
            this.lblSenha.Text = "Senha:";
            // 
            // txtSenha
            // 
            this.txtSenha.Location = new System.Drawing.Point(290, 12);
            this.txtSenha.Name = "txtSenha";
            this.txtSenha.Size = new System.Drawing.Size(120, 20);
            this.txtSenha.PasswordChar = '*';
            // 
            // lblIpLocal
            // 
            this.lblIpLocal.Location = new System.Drawing.Point(12, 25);
            this.lblIpLocal.Name = "lblIpLocal";
            this.lblIpLocal.Size = new System.Drawing.Size(90, 20);
            this.lblIpLocal.Text = "IP local:";
            // 
            // txtIpLocal
            // 
            this.txtIpLocal.Location = new System.Drawing.Point(105, 22);
            this.txtIpLocal.Name = "txtIpLocal";
            this.txtIpLocal.Size = new System.Drawing.Size(120, 20);
            // 
            // lblMascaraLocal
            // 
            this.lblMascaraLocal.Location = new System.Drawing.Point(240, 25);
            this.lblMascaraLocal.Name = "lblMascaraLocal";
            this.lblMascaraLocal.Size = new System.Drawing.Size(100, 20);
            this.lblMascaraLocal.Text = "Máscara local:";
            // 
            // txtMascaraLocal
            // 
            this.txtMascaraLocal.Location = new System.Drawing.Point(345, 22);
            this.txtMascaraLocal.Name = "txtMascaraLocal";
            this.txtMascaraLocal.Size = new System.Drawing.Size(120, 20);
            // 
            // btnPesquisar
            // 
            this.btnPesquisar.Location = new System.Drawing.Point(480, 20);
            this.btnPesquisar.Name = "btnPesquisar";
            this.btnPesquisar.Size = new System.Drawing.Size(105, 25);
            this.btnPesquisar.Text = "Pesquisar";
            this.btnPesquisar.Click += new System.EventHandler(this.btnPesquisar_Click);
            // 
            // lstDispositivos
            // 
            this.lstDispositivos.Location = new System.Drawing.Point(12, 55);
            this.lstDispositivos.Name = "lstDispositivos";
            this.lstDispositivos.Size = new System.Drawing.Size(573, 120);
            // 
            // btnLerConfig
            // 
            this.btnLerConfig.Location = new System.Drawing.Point(420, 20);
            this.btnLerConfig.Name = "btnLerConfig";
            this.btnLerConfig.Size = new System.Drawing.Size(165, 25);
            this.btnLerConfig.Text = "Ler configuração";
            this.btnLerConfig.Click += new System.EventHandler(this.btnLerConfig_Click);
            // 
            // lblIp
            // 
            this.lblIp.Location = new System.Drawing.Point(12, 55);
            this.lblIp.Name = "lblIp";
            this.lblIp.Size = new System.Drawing.Size(60, 20);
            this.lblIp.Text = "IP:";
            // 
            // txtIp1
            // 
            this.txtIp1.Location = new System.Drawing.Point(75, 52);
            this.txtIp1.Name = "txtIp1";
            this.txtIp1.Size = new System.Drawing.Size(40, 20);
            // 
            // txtIp2
            // 
            this.txtIp2.Location = new System.Drawing.Point(120, 52);
            this.txtIp2.Name = "txtIp2";
            this.txtIp2.Size = new System.Drawing.Size(40, 20);
            // 
            // txtIp3
            // 
            this.txtIp3.Location = new System.Drawing.Point(165, 52);
            this.txtIp3.Name = "txtIp3";
            this.txtIp3.Size = new System.Drawing.Size(40, 20);
            // 
            // txtIp4
            // 
            this.txtIp4.Location = new System.Drawing.Point(210, 52);
            this.txtIp4.Name = "txtIp4";
            this.txtIp4.Size = new System.Drawing.Size(40, 20);
            // 
            // lblMascara
            // 
            this.lblMascara.Location = new System.Drawing.Point(265, 55);
            this.lblMascara.Name = "lblMascara";
            this.lblMascara.Size = new System.Drawing.Size(65, 20);
            this.lblMascara.Text = "Máscara:";
            // 
            // txtMascara
            // 
            this.txtMascara.Location = new System.Drawing.Point(335, 52);
            this.txtMascara.Name = "txtMascara";
            this.txtMascara.Size = new System.Drawing.Size(120, 20);
            // 
            // lblGateway
            // 
            this.lblGateway.Location = new System.Drawing.Point(12, 90);
            this.lblGateway.Name = "lblGateway";
            this.lblGateway.Size = new System.Drawing.Size(60, 20);
            this.lblGateway.Text = "Gateway:";
            // 
            // txtGateway
            // 
            this.txtGateway.Location = new System.Drawing.Point(75, 87);
            this.txtGateway.Name = "txtGateway";
            this.txtGateway.Size = new System.Drawing.Size(175, 20);
            // 
            // chkDhcp
            // 
            this.chkDhcp.Location = new System.Drawing.Point(265, 87);
            this.chkDhcp.Name = "chkDhcp";
            this.chkDhcp.Size = new System.Drawing.Size(70, 24);
            this.chkDhcp.Text = "DHCP";
            // 
            // btnGravarConfig
            // 
            this.btnGravarConfig.Location = new System.Drawing.Point(420, 85);
            this.btnGravarConfig.Name = "btnGravarConfig";
            this.btnGravarConfig.Size = new System.Drawing.Size(165, 25);
            this.btnGravarConfig.Text = "Gravar configuração";
            this.btnGravarConfig.Enabled = false;
            this.btnGravarConfig.Click += new System.EventHandler(this.btnGravarConfig_Click);
            // 
            // lblHost
            // 
            this.lblHost.Location = new System.Drawing.Point(12, 25);
            this.lblHost.Name = "lblHost";
            this.lblHost.Size = new System.Drawing.Size(60, 20);
            this.lblHost.Text = "Host:";
            // 
            // txtHost
            // 
            this.txtHost.Location = new System.Drawing.Point(75, 22);
            this.txtHost.Name = "txtHost";
            this.txtHost.Size = new System.Drawing.Size(175, 20);
            // 
            // btnPing
            // 
            this.btnPing.Location = new System.Drawing.Point(265, 20);
            this.btnPing.Name = "btnPing";
            this.btnPing.Size = new System.Drawing.Size(80, 25);
            this.btnPing.Text = "Ping";
            this.btnPing.Click += new System.EventHandler(this.btnPing_Click);
            // 
            // btnVideoPrincipal
            // 
            this.btnVideoPrincipal.Location = new System.Drawing.Point(355, 20);
            this.btnVideoPrincipal.Name = "btnVideoPrincipal";
            this.btnVideoPrincipal.Size = new System.Drawing.Size(115, 25);
            this.btnVideoPrincipal.Text = "Vídeo principal";
            this.btnVideoPrincipal.Click += new System.EventHandler(this.btnVideoPrincipal_Click);
            // 
            // btnVideoExtra
            // 
            this.btnVideoExtra.Location = new System.Drawing.Point(480, 20);
            this.btnVideoExtra.Name = "btnVideoExtra";
            this.btnVideoExtra.Size = new System.Drawing.Size(105, 25);
            this.btnVideoExtra.Text = "Vídeo extra";
            this.btnVideoExtra.Click += new System.EventHandler(this.btnVideoExtra_Click);
            // 
            // lblComando
            // 
            this.lblComando.Location = new System.Drawing.Point(12, 60);
            this.lblComando.Name = "lblComando";
            this.lblComando.Size = new System.Drawing.Size(60, 20);
            this.lblComando.Text = "Comando:";
            // 
            // txtComando
            // 
            this.txtComando.Location = new System.Drawing.Point(75, 57);
            this.txtComando.Name = "txtComando";
            this.txtComando.Size = new System.Drawing.Size(395, 20);
            // 
            // btnEnviar
            // 
            this.btnEnviar.Location = new System.Drawing.Point(480, 55);
            this.btnEnviar.Name = "btnEnviar";
            this.btnEnviar.Size = new System.Drawing.Size(105, 25);
            this.btnEnviar.Text = "Enviar";
            this.btnEnviar.Click += new System.EventHandler(this.btnEnviar_Click);
            // 
            // txtSaida
            // 
            this.txtSaida.Location = new System.Drawing.Point(12, 90);
            this.txtSaida.Name = "txtSaida";
            this.txtSaida.Size = new System.Drawing.Size(573, 155);
            this.txtSaida.Multiline = true;
            this.txtSaida.ReadOnly = true;
            this.txtSaida.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 640);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(600, 20);
            this.lblStatus.Text = "Pronto";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 670);
            this.Controls.Add(this.lblUsuario);
            this.Controls.Add(this.txtUsuario);
            this.Controls.Add(this.lblSenha);
            this.Controls.Add(this.txtSenha);
            this.Controls.Add(this.grpPesquisa);
            this.Controls.Add(this.grpRede);
            this.Controls.Add(this.grpCamera);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "BriteTro - Configuração de câmeras";
            this.grpPesquisa.ResumeLayout(false);
            this.grpPesquisa.PerformLayout();
            this.grpRede.ResumeLayout(false);
            this.grpRede.PerformLayout();
            this.grpCamera.ResumeLayout(false);
            this.grpCamera.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblUsuario;
        private System.Windows.Forms.TextBox txtUsuario;
        private System.Windows.Forms.Label lblSenha;
        private System.Windows.Forms.TextBox txtSenha;
        private System.Windows.Forms.GroupBox grpPesquisa;
        private System.Windows.Forms.Label lblIpLocal;
        private System.Windows.Forms.TextBox txtIpLocal;
        private System.Windows.Forms.Label lblMascaraLocal;
        private System.Windows.Forms.TextBox txtMascaraLocal;
        private System.Windows.Forms.Button btnPesquisar;
        private System.Windows.Forms.ListBox lstDispositivos;
        private System.Windows.Forms.GroupBox grpRede;
        private System.Windows.Forms.Button btnLerConfig;
        private System.Windows.Forms.Label lblIp;
        private System.Windows.Forms.TextBox txtIp1;
        private System.Windows.Forms.TextBox txtIp2;
        private System.Windows.Forms.TextBox txtIp3;
        private System.Windows.Forms.TextBox txtIp4;
        private System.Windows.Forms.Label lblMascara;
        private System.Windows.Forms.TextBox txtMascara;
        private System.Windows.Forms.Label lblGateway;
        private System.Windows.Forms.TextBox txtGateway;
        private System.Windows.Forms.CheckBox chkDhcp;
        private System.Windows.Forms.Button btnGravarConfig;
        private System.Windows.Forms.GroupBox grpCamera;
        private System.Windows.Forms.Label lblHost;
        private System.Windows.Forms.TextBox txtHost;
        private System.Windows.Forms.Button btnPing;
        private System.Windows.Forms.Button btnVideoPrincipal;
        private System.Windows.Forms.Button btnVideoExtra;
        private System.Windows.Forms.Label lblComando;
        private System.Windows.Forms.TextBox txtComando;
        private System.Windows.Forms.Button btnEnviar;
        private System.Windows.Forms.TextBox txtSaida;
        private System.Windows.Forms.Label lblStatus;
    }
}
