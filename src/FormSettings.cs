using System;
using System.Threading;
using System.Windows.Forms;

namespace zalvaRel
{
    /// <summary>
    /// Klasa representująca okno z ustawieniami programu.
    /// </summary>
    public partial class FormSettings : Form
    {
        private bool _loggedIn;

        public FormSettings()
        {
            // Ustawieni aplikacji kultur w zależności od wczytanych ustawień.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(ConfigurationManager.UserConfig.Language);
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(ConfigurationManager.UserConfig.Language);

            InitializeComponent();

            // Dodatnie eventu zmiany języka.
            cmbSettingsLanguage.SelectedIndexChanged += CmbSettingsLanguage_SelectedIndexChanged;

            // Pobranie i wyświetlenie wersji programu.
            Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            lblVersion.Text = $"Ver. {version.Major}.{version.Minor}.{version.Build}";
        }

        /// <summary>
        /// Funkcja wywoływana przy zmianie języka.
        /// </summary>
        private void CmbSettingsLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 comes from LoadPanelSettings finding no matching code, and it must not reach the
            // array lookup below.
            if (cmbSettingsLanguage.SelectedIndex == -1)
                return;

            // The chosen language becomes the thread's culture; it reaches the settings only on Save,
            // and OnFormClosed gives the thread back the stored one.
            string language = Helper.SupportedCultures_Code[cmbSettingsLanguage.SelectedIndex];
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(language);
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(language);

            // LoadLocalizationKeys writes the raw "$" keys back into the texts, so LoadLocalizations
            // must run after it. Edits and the login state stay as they are.
            LoadLocalizationKeys();
            LoadLocalizations();
        }

        /// <summary>
        /// Ładuje ustawienia do kontrolek po załadowaniu okna.
        /// </summary>
        private void FormSettings_Load(object sender, EventArgs e)
        {
            LoadCmbLanguage();
            LoadPanelSettings();
            LoadLocalizations();
        }

        /// <summary>
        /// Załadowuje lokalizacje napisów w oknie.
        /// </summary>
        private void LoadLocalizations()
        {
            // Przegląd i lokalizacja wszystkich kontrolek oraz tytułu okna.
            foreach (Control component in Controls)
                component.LocalizeStrings();
            // The Controls loop does not reach the form's own caption, so the title is localized
            // separately.
            Text = Text.Localize();
        }

        /// <summary>
        /// Wczytuje listę dostępnych języków do kontrolki ComboBox.
        /// </summary>
        private void LoadCmbLanguage()
        {
            // Item order must match Helper.SupportedCultures_Code, because SelectedIndex is used
            // directly as an index into it.
            for (int i = 0, k = Helper.SupportedCultures_Label.Length; i < k; i++)
                cmbSettingsLanguage.Items.Add(Helper.SupportedCultures_Label[i]);
        }

        /// <summary>
        /// Wczytuje wszystkie ustawienia do kontrolek w oknie.
        /// </summary>
        private void LoadPanelSettings()
        {
            nupSettingsRefreshTimerMs.Value = ConfigurationManager.UserConfig.RefreshTimerMs;
            txtSettingLoginName.Text = ConfigurationManager.UserConfig.LoginName;
            // This is read from the registry rather than the config, so the box shows what is
            // actually registered.
            cbSettingAutorun.Checked = ReadAutorun();
            _loggedIn = ConfigurationManager.UserConfig.LoggedIn;
            LoadLocalizationKeys();

            // Ustawienie bieżącej wartości (na podstawie wartości kulturowej) dla comboboxa.
            int index = -1;
            for (int i = 0, k = Helper.SupportedCultures_Label.Length; i < k; i++)
            {
                if (Helper.SupportedCultures_Code[i] == ConfigurationManager.UserConfig.Language)
                {
                    index = i;
                    break;
                }
            }
            // Assigning a new index raises SelectedIndexChanged, so on first load the handler
            // localizes the texts once more. The index stays -1 when the saved code is not in the list.
            cmbSettingsLanguage.SelectedIndex = index;
        }

        /// <summary>
        /// Writes the "$" keys of the window's texts, as the login state wants them.
        /// </summary>
        private void LoadLocalizationKeys()
        {
            // Ustawienie lokalizacji.
            lblSettingsLanguage.Text = "$Settings_Language";
            btnSettingSave.Text = "$Settings_Save";
            btnSettingCancel.Text = "$Settings_Cancel";
            lblSettingRefreshTimerMs.Text = "$Settings_RefreshTimerMs";
            lblSettingsWindowHeight.Text = "$Settings_WindowHeight";
            lblSettingsWindowWidth.Text = "$Settings_WindowWidth";
            lblSettingsUsername.Text = "$Settings_User";
            lblSettingsPassword.Text = "$Settings_Password";
            btnSettingLogin.Text = "$Settings_Login";
            cbSettingAutorun.Text = "$Settings_Autorun";
            Text = "$Settings_WindowTitle";

            // (De)aktywowanie pól do wprowadzenia logowania w zależności od bieżącego stanu.
            if (_loggedIn)
            {
                txtSettingLoginName.Enabled = false;
                txtSettingsPassword.Visible = false;
                lblSettingsPassword.Visible = false;
                // This must stay after the "$Settings_Login" assignment above, which it overrides.
                btnSettingLogin.Text = "$Settings_Logout";
            }
        }

        /// <summary>
        /// Funkcja odczytująca z rejestru informację, czy aplikacja jest uruchamiana z systemem.
        /// </summary>
        /// <returns>Dana odnosząca się do uruchomienia programu z systemem.</returns>
        private bool ReadAutorun()
        {
            // Only the presence of the value counts, so a stored path pointing elsewhere still
            // reads as enabled.
            return Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\CurrentVersion\\Run", "zalvaRel", null) != null;
        }

        /// <summary>
        /// Funkcja zapisująca do rejestru/usuwająca z rejestru informację o włączeniu bądź wyłączeniu startu z systemem.
        /// </summary>
        /// <param name="value">Informacja, czy program ma być uruchamiany z systemem.</param>
        private void WriteAutorun(bool value)
        {
            if (!value)
            {
                using (Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true))
                {
                    // false keeps this from throwing when the value is already absent.
                    registryKey?.DeleteValue("zalvaRel", false);
                }
            }
            else
            {
                string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // SetValue creates the Run key if it does not exist.
                Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\CurrentVersion\\Run", "zalvaRel", path, Microsoft.Win32.RegistryValueKind.String);
            }
        }

        /// <summary>
        /// Funkcja anulująca zmiany w ustawieniach wywoływana przy wciśnięciu przycisku "Anuluj".
        /// </summary>
        private void btnSettingCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Restores the stored culture, so a language switch that was not saved ends with the window.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(ConfigurationManager.UserConfig.Language);
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(ConfigurationManager.UserConfig.Language);
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Funkcja zapisująca zmiany w ustawieniach wywoływana przy wciśnięciu przycisku "Zapisz".
        /// </summary>
        private void btnSettingSave_Click(object sender, EventArgs e)
        {
            // Blokada próby zapisu z niezaznacznonym językiem w ustawieniach.
            if (cmbSettingsLanguage.SelectedIndex == -1)
            {
                MessageBox.Show("$Settings_NoLanguageSelected_Text".Localize(), "$Settings_NoLanguageSelected_Caption".Localize(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The registry is written before the config is saved, and a failure in SaveConfig does
            // not undo it.
            WriteAutorun(cbSettingAutorun.Checked);

            // Zapisanie wszystkich bieżących ustawień.
            ConfigurationManager.UserConfig.RefreshTimerMs = (int)nupSettingsRefreshTimerMs.Value;
            ConfigurationManager.UserConfig.LoginName = txtSettingLoginName.Text;
            // The login state reaches the config only here, so Cancel leaves the stored flag
            // unchanged.
            ConfigurationManager.UserConfig.LoggedIn = _loggedIn;
            ConfigurationManager.UserConfig.Language = Helper.SupportedCultures_Code[cmbSettingsLanguage.SelectedIndex];

            ConfigurationManager.SaveConfig();

            // This is set before the restart prompt so the caller sees OK whether or not the user
            // restarts.
            DialogResult = DialogResult.OK;

            // Sprawdzenie potrzeby restartu aplikacji w celu załadowania zmian w ustawieniach.
            if (MessageBox.Show("$Settings_ConfirmRestart_Text".Localize(), "$Settings_ConfirmRestart_Caption".Localize(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The new process is started before Shutdown, so both instances run briefly.
                System.Diagnostics.Process.Start(System.Windows.Application.ResourceAssembly.Location);
                System.Windows.Application.Current.Shutdown();
            }
            Close();
        }

        /// <summary>
        /// Funkcja logowania.
        /// </summary>
        private void btnSettingLogin_Click(object sender, EventArgs e)
        {
            if (_loggedIn)
            {
                // Wylogowanie użytkownika (odblokowanie kontrolek, wyczyszczenie pól, zmiana przycisku).
                _loggedIn = false;
                // Logging out only resets the form, and no call is made here.
                txtSettingLoginName.Text = "";
                txtSettingsPassword.Text = "";
                btnSettingLogin.Text = "$Settings_Login".Localize();
                txtSettingLoginName.Enabled = true;
                txtSettingsPassword.Visible = true;
                lblSettingsPassword.Visible = true;
            }
            else if (Helper.Login(txtSettingLoginName.Text, txtSettingsPassword.Text))
            {
                // Zalogowanie użytkownika (zablokowanie niepotrzebnych pól, zmiana przycisku).
                _loggedIn = true;
                txtSettingLoginName.Enabled = false;
                txtSettingsPassword.Visible = false;
                lblSettingsPassword.Visible = false;
                btnSettingLogin.Text = "$Settings_Logout".Localize();
            }
            else
            {
                // Wiadomość w przypadku nieprawidłowego logowania.
                MessageBox.Show("$NotValidLogin".Localize(), "$Settings_Login".Localize(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
