/*
 * A Windows Forms options page that shows the export settings and copies them to and from
 * Properties.Settings.Default. The settings cover the output folder, the PDF, DXF and STEP export
 * toggles, file-naming choices and a warning threshold. LoadOptions fills the controls from the
 * settings, and SaveOptions writes them back and persists them. Event handlers keep dependent
 * controls in step: the folder text box follows the two folder radio buttons, and the two
 * numbering radio buttons follow the sheet-number check box. The Load handler replaces the
 * designer captions with resource strings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace OblaLio.Api.V242.Examples
{
    /// <summary>
    /// The control keeps no option state of its own; each option lives in its child control until
    /// SaveOptions copies it out.
    /// </summary>
    public class Export_v25r1OptionsPageControl : UserControl
    {
        private GroupBox groupBox1;
        private CheckBox checkBoxSubFolder;
        private RadioButton radioButtonChooseFolder;
        private RadioButton radioButtonFilePath;
        private Button button1;
        private TextBox TextBoxPathFolder;
        private CheckBox checkBoxPDFinterne;
        private GroupBox groupBox2;
        private CheckBox checkBoxPDFexterne;
        private GroupBox groupBox3;
        private CheckBox checkBoxSTEPasm;
        private GroupBox groupBox4;
        private CheckBox checkBoxDXFexterne;
        private CheckBox checkBoxDXFinterne;
        private CheckBox checkBoxSTEPinterne;
        private CheckBox checkBoxSTEPexterne;
        private CheckBox checkBoxSTEPsheet;
        private GroupBox groupBoxName;
        private CheckBox checkBoxAddFeuilleFileNumber;
        private CheckBox checkBoxDispalyName;
        private CheckBox checkBoxReplaceFeuilleNameByComp;
        private CheckBox checkBoxAddAssemblyName;
        private GroupBox groupBox5;
        private Label labelNbMessageSheet;
        private TextBox textBoxWarningNumberSheet;
        /// <summary>
        /// Hidden and disabled by the designer, but LoadOptions and SaveOptions still carry its
        /// value between the settings and the control.
        /// </summary>
        private CheckBox checkBoxUniquementDoublons;
        private RadioButton radioButtonDoublons;
        private RadioButton radioButtonTous;
        /// <summary>
        /// Hidden by the designer, yet still loaded and saved like the visible options.
        /// </summary>
        private CheckBox checkBoxAddSubAssemblyNameExt;

        /// <summary>
        /// Designer container for components that need disposal; InitializeComponent never assigns
        /// it, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Export_v25r1OptionsPageControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Copies each stored setting into its control. Setting Checked on the radio buttons and on
        /// checkBoxAddFeuilleFileNumber raises their CheckedChanged handlers only when the value
        /// actually changes, so the Enabled state of the dependent controls updates only on a
        /// change.
        /// </summary>
        public void LoadOptions()
        {
            Properties.Settings settings = Properties.Settings.Default;

            TextBoxPathFolder.Text = settings.TextBoxPathFolder;

            radioButtonFilePath.Checked = settings.radioButtonFilePath;
            radioButtonChooseFolder.Checked = settings.radioButtonChooseFolder;
            checkBoxSubFolder.Checked = settings.checkBoxSubFolder;
            checkBoxPDFinterne.Checked = settings.InternalPDF;
            checkBoxPDFexterne.Checked = settings.ExternalPDF;
            checkBoxDXFinterne.Checked = settings.InternalDXF;
            checkBoxDXFexterne.Checked = settings.ExternalDXF;
            checkBoxSTEPinterne.Checked = settings.InternalSTEP;
            checkBoxSTEPexterne.Checked = settings.ExternalSTEP;
            checkBoxSTEPasm.Checked = settings.Export_AsmSTEP;
            checkBoxSTEPsheet.Checked = settings.Export_STEPsheet;

            checkBoxAddFeuilleFileNumber.Checked = settings.checkBoxAddFeuilleFileNumber;
            checkBoxDispalyName.Checked = settings.checkBoxDispalyName;
            checkBoxReplaceFeuilleNameByComp.Checked = settings.checkBoxReplaceFeuilleNameByComp;
            checkBoxAddAssemblyName.Checked = settings.checkBoxAddAssemblyName;
            // The threshold is kept as text; nothing here parses it or checks that it is a number.
            textBoxWarningNumberSheet.Text = settings.textBoxWarningNumberSheet;
            checkBoxUniquementDoublons.Checked = settings.checkBoxUniquementDoublons;
            radioButtonTous.Checked = settings.radioButtonTous;
            radioButtonDoublons.Checked = settings.radioButtonDoublons;

            checkBoxAddSubAssemblyNameExt.Checked = settings.checkBoxAddSubAssemblyNameExt;
        }

        /// <summary>
        /// Mirrors LoadOptions field for field, so a new option needs a line in both methods and a
        /// matching settings property.
        /// </summary>
        public void SaveOptions()
        {
            Properties.Settings settings = Properties.Settings.Default;

            settings.TextBoxPathFolder = TextBoxPathFolder.Text;

            settings.radioButtonFilePath = radioButtonFilePath.Checked;
            settings.radioButtonChooseFolder = radioButtonChooseFolder.Checked;
            settings.checkBoxSubFolder = checkBoxSubFolder.Checked;
            settings.InternalPDF = checkBoxPDFinterne.Checked;
            settings.ExternalPDF = checkBoxPDFexterne.Checked;
            settings.InternalDXF = checkBoxDXFinterne.Checked;
            settings.ExternalDXF = checkBoxDXFexterne.Checked;
            settings.InternalSTEP = checkBoxSTEPinterne.Checked;
            settings.ExternalSTEP = checkBoxSTEPexterne.Checked;
            settings.Export_AsmSTEP = checkBoxSTEPasm.Checked;
            settings.Export_STEPsheet = checkBoxSTEPsheet.Checked;

            settings.checkBoxAddFeuilleFileNumber = checkBoxAddFeuilleFileNumber.Checked;
            settings.checkBoxDispalyName = checkBoxDispalyName.Checked;
            settings.checkBoxReplaceFeuilleNameByComp = checkBoxReplaceFeuilleNameByComp.Checked;
            settings.checkBoxAddAssemblyName = checkBoxAddAssemblyName.Checked;
            // Saved exactly as typed, with no numeric check.
            settings.textBoxWarningNumberSheet = textBoxWarningNumberSheet.Text;
            settings.checkBoxUniquementDoublons = checkBoxUniquementDoublons.Checked;
            settings.radioButtonTous = radioButtonTous.Checked;
            settings.radioButtonDoublons = radioButtonDoublons.Checked;

            settings.checkBoxAddSubAssemblyNameExt = checkBoxAddSubAssemblyNameExt.Checked;

            // Persists the values; without this call the assignments above last only for the
            // running process.
            settings.Save();
        }

        /// <summary>
        /// Opens a folder picker. The path box is overwritten only when the user confirms with OK;
        /// Cancel leaves the current text unchanged.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();

            // Starting at the computer level lets the user pick a folder on any drive.
            folderDialog.RootFolder = Environment.SpecialFolder.MyComputer;
            if (folderDialog.ShowDialog() == DialogResult.OK)
                TextBoxPathFolder.Text = folderDialog.SelectedPath;

        }

        private void TextBoxPathFolder_TextChanged(object sender, EventArgs e)
        {
            if (radioButtonChooseFolder.Checked == true)
            {
                TextBoxPathFolder.Enabled = true;
            }
        }

        /// <summary>
        /// Only enables the box. Disabling it is left to radioButtonFilePath's handler, which runs
        /// when that button becomes checked and this one is cleared.
        /// </summary>
        private void radioButtonChooseFolder_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonChooseFolder.Checked.Equals(true))
            {
                TextBoxPathFolder.Enabled = true;
            }
        }

        /// <summary>
        /// Counterpart of the handler above: choosing the file-path option locks the folder box.
        /// The typed folder text stays in the box and is still saved.
        /// </summary>
        private void radioButtonFilePath_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonFilePath.Checked.Equals(true))
            {
                TextBoxPathFolder.Enabled = false;
            }
        }

        /// <summary>
        /// Runs when the control first loads and replaces each designer caption with its resource
        /// string.
        /// </summary>
        private void Export_v25r1OptionsPageControl_Load(object sender, EventArgs e)
        {
            radioButtonFilePath.Text = Properties.Resources.radioButton1Text;
            radioButtonChooseFolder.Text = Properties.Resources.radioButton2Text;
            checkBoxSubFolder.Text = Properties.Resources.checkBox1Text;

            groupBox1.Text = Properties.Resources.groupBox1Text;

            checkBoxPDFinterne.Text = Properties.Resources.checkBoxPDFinterneText;
            checkBoxPDFexterne.Text = Properties.Resources.checkBoxPDFexterneText;
            checkBoxDXFinterne.Text = Properties.Resources.checkBoxDXFinterneText;
            checkBoxDXFexterne.Text = Properties.Resources.checkBoxDXFexterneText;
            checkBoxSTEPinterne.Text = Properties.Resources.checkBoxSTEPinterneText;
            checkBoxSTEPexterne.Text = Properties.Resources.checkBoxSTEPexterneText;
            checkBoxSTEPasm.Text = Properties.Resources.checkBoxSTEPasmText;
            checkBoxSTEPsheet.Text = Properties.Resources.checkBoxSTEPsheetText;
            checkBoxAddFeuilleFileNumber.Text = Properties.Resources.checkBoxAddFeuilleFileNameText;
            groupBoxName.Text = Properties.Resources.groupBoxNameText;
            checkBoxDispalyName.Text = Properties.Resources.checkBoxDispalyNameText;
            checkBoxAddAssemblyName.Text = Properties.Resources.checkBoxAddAssemblyName;
            checkBoxReplaceFeuilleNameByComp.Text = Properties.Resources.checkBoxReplaceFeuilleNameByComp;
            labelNbMessageSheet.Text = Properties.Resources.labelNbMessageSheet;
            checkBoxUniquementDoublons.Text = Properties.Resources.checkBoxUniquementDoublonsText;

            // The numbering radios are enabled by default in the designer, and CheckedChanged
            // fires only on a change. Without this step, an unchecked box that was never toggled
            // would leave them enabled.
            if (checkBoxAddFeuilleFileNumber.Checked == false)
            {
                radioButtonTous.Enabled = false;
                radioButtonDoublons.Enabled = false;
            }

            else if (checkBoxAddFeuilleFileNumber.Checked == true)
            {
                radioButtonTous.Enabled = true;
                radioButtonDoublons.Enabled = true;
            }

        }

        /// <summary>
        /// Keeps the Tous and Doublons radios enabled only while sheet numbering is turned on. For
        /// example, unticking the box greys both radios out.
        /// </summary>
        private void checkBoxAddFeuilleFileNumber_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxAddFeuilleFileNumber.Checked == true)
            {
                radioButtonTous.Enabled = true;
                radioButtonDoublons.Enabled = true;
            }

            else if (checkBoxAddFeuilleFileNumber.Checked == false)
            {
                radioButtonTous.Enabled = false;
                radioButtonDoublons.Enabled = false;
            }

        }

        /// <summary>
        /// Disposes the components container only on an explicit dispose and only when it exists.
        /// The base call then releases the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and positions every control between SuspendLayout and ResumeLayout. The defaults
        /// are: the file-path option is checked, the folder box is disabled, and the internal and
        /// external PDF, DXF and STEP boxes are ticked. These defaults apply until LoadOptions
        /// overwrites them.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxSubFolder = new System.Windows.Forms.CheckBox();
            this.radioButtonChooseFolder = new System.Windows.Forms.RadioButton();
            this.radioButtonFilePath = new System.Windows.Forms.RadioButton();
            this.button1 = new System.Windows.Forms.Button();
            this.TextBoxPathFolder = new System.Windows.Forms.TextBox();
            this.checkBoxPDFinterne = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxPDFexterne = new System.Windows.Forms.CheckBox();
            this.checkBoxSTEPinterne = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkBoxSTEPexterne = new System.Windows.Forms.CheckBox();
            this.checkBoxSTEPsheet = new System.Windows.Forms.CheckBox();
            this.checkBoxSTEPasm = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.checkBoxDXFexterne = new System.Windows.Forms.CheckBox();
            this.checkBoxDXFinterne = new System.Windows.Forms.CheckBox();
            this.groupBoxName = new System.Windows.Forms.GroupBox();
            this.radioButtonDoublons = new System.Windows.Forms.RadioButton();
            this.radioButtonTous = new System.Windows.Forms.RadioButton();
            this.checkBoxAddAssemblyName = new System.Windows.Forms.CheckBox();
            this.checkBoxReplaceFeuilleNameByComp = new System.Windows.Forms.CheckBox();
            this.checkBoxDispalyName = new System.Windows.Forms.CheckBox();
            this.checkBoxAddFeuilleFileNumber = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.labelNbMessageSheet = new System.Windows.Forms.Label();
            this.textBoxWarningNumberSheet = new System.Windows.Forms.TextBox();
            this.checkBoxUniquementDoublons = new System.Windows.Forms.CheckBox();
            this.checkBoxAddSubAssemblyNameExt = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBoxName.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();

            this.groupBox1.Controls.Add(this.checkBoxSubFolder);
            this.groupBox1.Controls.Add(this.radioButtonChooseFolder);
            this.groupBox1.Controls.Add(this.radioButtonFilePath);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.TextBoxPathFolder);
            this.groupBox1.Location = new System.Drawing.Point(9, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(413, 125);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Output folder options";

            this.checkBoxSubFolder.AutoSize = true;
            this.checkBoxSubFolder.Location = new System.Drawing.Point(13, 95);
            this.checkBoxSubFolder.Name = "checkBoxSubFolder";
            this.checkBoxSubFolder.Size = new System.Drawing.Size(127, 17);
            this.checkBoxSubFolder.TabIndex = 5;
            this.checkBoxSubFolder.Text = "Créer un sous dossier";
            this.checkBoxSubFolder.UseVisualStyleBackColor = true;

            this.radioButtonChooseFolder.AutoSize = true;
            this.radioButtonChooseFolder.Location = new System.Drawing.Point(13, 46);
            this.radioButtonChooseFolder.Name = "radioButtonChooseFolder";
            this.radioButtonChooseFolder.Size = new System.Drawing.Size(108, 17);
            this.radioButtonChooseFolder.TabIndex = 4;
            this.radioButtonChooseFolder.Text = "Choix du dossier :";
            this.radioButtonChooseFolder.UseVisualStyleBackColor = true;
            this.radioButtonChooseFolder.CheckedChanged += new System.EventHandler(this.radioButtonChooseFolder_CheckedChanged);

            this.radioButtonFilePath.AutoSize = true;
            this.radioButtonFilePath.Checked = true;
            this.radioButtonFilePath.Location = new System.Drawing.Point(13, 23);
            this.radioButtonFilePath.Name = "radioButtonFilePath";
            this.radioButtonFilePath.Size = new System.Drawing.Size(106, 17);
            this.radioButtonFilePath.TabIndex = 3;
            this.radioButtonFilePath.TabStop = true;
            this.radioButtonFilePath.Text = "Chemin du fichier";
            this.radioButtonFilePath.UseVisualStyleBackColor = true;
            this.radioButtonFilePath.CheckedChanged += new System.EventHandler(this.radioButtonFilePath_CheckedChanged);

            this.button1.Location = new System.Drawing.Point(343, 69);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(44, 20);
            this.button1.TabIndex = 2;
            this.button1.Text = "...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);

            this.TextBoxPathFolder.Enabled = false;
            this.TextBoxPathFolder.Location = new System.Drawing.Point(13, 69);
            this.TextBoxPathFolder.Name = "TextBoxPathFolder";
            this.TextBoxPathFolder.Size = new System.Drawing.Size(324, 20);
            this.TextBoxPathFolder.TabIndex = 0;

            this.checkBoxPDFinterne.AutoSize = true;
            this.checkBoxPDFinterne.Checked = true;
            this.checkBoxPDFinterne.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxPDFinterne.Location = new System.Drawing.Point(13, 19);
            this.checkBoxPDFinterne.Name = "checkBoxPDFinterne";
            this.checkBoxPDFinterne.Size = new System.Drawing.Size(335, 17);
            this.checkBoxPDFinterne.TabIndex = 6;
            this.checkBoxPDFinterne.Text = "Export_v25r1 des mises en plan des composants internes en PDF";
            this.checkBoxPDFinterne.UseVisualStyleBackColor = true;

            this.groupBox2.Controls.Add(this.checkBoxPDFexterne);
            this.groupBox2.Controls.Add(this.checkBoxPDFinterne);
            this.groupBox2.Location = new System.Drawing.Point(9, 297);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(413, 66);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "PDF";

            this.checkBoxPDFexterne.AutoSize = true;
            this.checkBoxPDFexterne.Checked = true;
            this.checkBoxPDFexterne.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxPDFexterne.Location = new System.Drawing.Point(13, 43);
            this.checkBoxPDFexterne.Name = "checkBoxPDFexterne";
            this.checkBoxPDFexterne.Size = new System.Drawing.Size(338, 17);
            this.checkBoxPDFexterne.TabIndex = 8;
            this.checkBoxPDFexterne.Text = "Export_v25r1 des mises en plan des composants externes en PDF";
            this.checkBoxPDFexterne.UseVisualStyleBackColor = true;

            this.checkBoxSTEPinterne.AutoSize = true;
            this.checkBoxSTEPinterne.Checked = true;
            this.checkBoxSTEPinterne.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSTEPinterne.Location = new System.Drawing.Point(13, 18);
            this.checkBoxSTEPinterne.Name = "checkBoxSTEPinterne";
            this.checkBoxSTEPinterne.Size = new System.Drawing.Size(255, 17);
            this.checkBoxSTEPinterne.TabIndex = 7;
            this.checkBoxSTEPinterne.Text = "Export_v25r1 des composants internes en STEP";
            this.checkBoxSTEPinterne.UseVisualStyleBackColor = true;

            this.groupBox3.Controls.Add(this.checkBoxSTEPexterne);
            this.groupBox3.Controls.Add(this.checkBoxSTEPsheet);
            this.groupBox3.Controls.Add(this.checkBoxSTEPasm);
            this.groupBox3.Controls.Add(this.checkBoxSTEPinterne);
            this.groupBox3.Location = new System.Drawing.Point(9, 455);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(413, 108);
            this.groupBox3.TabIndex = 9;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "3D";

            this.checkBoxSTEPexterne.AutoSize = true;
            this.checkBoxSTEPexterne.Checked = true;
            this.checkBoxSTEPexterne.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSTEPexterne.Location = new System.Drawing.Point(13, 40);
            this.checkBoxSTEPexterne.Name = "checkBoxSTEPexterne";
            this.checkBoxSTEPexterne.Size = new System.Drawing.Size(258, 17);
            this.checkBoxSTEPexterne.TabIndex = 8;
            this.checkBoxSTEPexterne.Text = "Export_v25r1 des composants externes en STEP";
            this.checkBoxSTEPexterne.UseVisualStyleBackColor = true;

            this.checkBoxSTEPsheet.AutoSize = true;
            this.checkBoxSTEPsheet.Location = new System.Drawing.Point(13, 81);
            this.checkBoxSTEPsheet.Name = "checkBoxSTEPsheet";
            this.checkBoxSTEPsheet.Size = new System.Drawing.Size(262, 17);
            this.checkBoxSTEPsheet.TabIndex = 7;
            this.checkBoxSTEPsheet.Text = "Export_v25r1 uniquement des composants de tôle";
            this.checkBoxSTEPsheet.UseVisualStyleBackColor = true;

            this.checkBoxSTEPasm.AutoSize = true;
            this.checkBoxSTEPasm.Location = new System.Drawing.Point(13, 61);
            this.checkBoxSTEPasm.Name = "checkBoxSTEPasm";
            this.checkBoxSTEPasm.Size = new System.Drawing.Size(213, 17);
            this.checkBoxSTEPasm.TabIndex = 7;
            this.checkBoxSTEPasm.Text = "Export_v25r1 de l\'assemblage en STEP";
            this.checkBoxSTEPasm.UseVisualStyleBackColor = true;

            this.groupBox4.Controls.Add(this.checkBoxDXFexterne);
            this.groupBox4.Controls.Add(this.checkBoxDXFinterne);
            this.groupBox4.Location = new System.Drawing.Point(9, 371);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(413, 79);
            this.groupBox4.TabIndex = 10;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "DXF";

            this.checkBoxDXFexterne.AutoSize = true;
            this.checkBoxDXFexterne.Checked = true;
            this.checkBoxDXFexterne.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxDXFexterne.Location = new System.Drawing.Point(13, 49);
            this.checkBoxDXFexterne.Name = "checkBoxDXFexterne";
            this.checkBoxDXFexterne.Size = new System.Drawing.Size(338, 17);
            this.checkBoxDXFexterne.TabIndex = 8;
            this.checkBoxDXFexterne.Text = "Export_v25r1 des mises en plan des composants externes en DXF";
            this.checkBoxDXFexterne.UseVisualStyleBackColor = true;

            this.checkBoxDXFinterne.AutoSize = true;
            this.checkBoxDXFinterne.Checked = true;
            this.checkBoxDXFinterne.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxDXFinterne.Location = new System.Drawing.Point(13, 24);
            this.checkBoxDXFinterne.Name = "checkBoxDXFinterne";
            this.checkBoxDXFinterne.Size = new System.Drawing.Size(335, 17);
            this.checkBoxDXFinterne.TabIndex = 6;
            this.checkBoxDXFinterne.Text = "Export_v25r1 des mises en plan des composants internes en DXF";
            this.checkBoxDXFinterne.UseVisualStyleBackColor = true;

            this.groupBoxName.Controls.Add(this.radioButtonDoublons);
            this.groupBoxName.Controls.Add(this.radioButtonTous);
            this.groupBoxName.Controls.Add(this.checkBoxAddAssemblyName);
            this.groupBoxName.Controls.Add(this.checkBoxReplaceFeuilleNameByComp);
            this.groupBoxName.Controls.Add(this.checkBoxDispalyName);
            this.groupBoxName.Controls.Add(this.checkBoxAddFeuilleFileNumber);
            this.groupBoxName.Location = new System.Drawing.Point(9, 138);
            this.groupBoxName.Name = "groupBoxName";
            this.groupBoxName.Size = new System.Drawing.Size(413, 148);
            this.groupBoxName.TabIndex = 11;
            this.groupBoxName.TabStop = false;
            this.groupBoxName.Text = "groupBox5";

            this.radioButtonDoublons.AutoSize = true;
            this.radioButtonDoublons.Location = new System.Drawing.Point(29, 120);
            this.radioButtonDoublons.Name = "radioButtonDoublons";
            this.radioButtonDoublons.Size = new System.Drawing.Size(70, 17);
            this.radioButtonDoublons.TabIndex = 10;
            this.radioButtonDoublons.TabStop = true;
            this.radioButtonDoublons.Text = "Doublons";
            this.radioButtonDoublons.UseVisualStyleBackColor = true;

            this.radioButtonTous.AutoSize = true;
            this.radioButtonTous.Location = new System.Drawing.Point(29, 102);
            this.radioButtonTous.Name = "radioButtonTous";
            this.radioButtonTous.Size = new System.Drawing.Size(49, 17);
            this.radioButtonTous.TabIndex = 9;
            this.radioButtonTous.TabStop = true;
            this.radioButtonTous.Text = "Tous";
            this.radioButtonTous.UseVisualStyleBackColor = true;

            this.checkBoxAddAssemblyName.AutoSize = true;
            this.checkBoxAddAssemblyName.Location = new System.Drawing.Point(12, 19);
            this.checkBoxAddAssemblyName.Name = "checkBoxAddAssemblyName";
            this.checkBoxAddAssemblyName.Size = new System.Drawing.Size(168, 17);
            this.checkBoxAddAssemblyName.TabIndex = 7;
            this.checkBoxAddAssemblyName.Text = "Ajoute le nom de l\'assembalge";
            this.checkBoxAddAssemblyName.UseVisualStyleBackColor = true;

            this.checkBoxReplaceFeuilleNameByComp.AutoSize = true;
            this.checkBoxReplaceFeuilleNameByComp.Location = new System.Drawing.Point(12, 60);
            this.checkBoxReplaceFeuilleNameByComp.Name = "checkBoxReplaceFeuilleNameByComp";
            this.checkBoxReplaceFeuilleNameByComp.Size = new System.Drawing.Size(321, 17);
            this.checkBoxReplaceFeuilleNameByComp.TabIndex = 6;
            this.checkBoxReplaceFeuilleNameByComp.Text = "Remplace le nom de feuille par le nom du composant (external)";
            this.checkBoxReplaceFeuilleNameByComp.UseVisualStyleBackColor = true;

            this.checkBoxDispalyName.AutoSize = true;
            this.checkBoxDispalyName.Location = new System.Drawing.Point(12, 39);
            this.checkBoxDispalyName.Name = "checkBoxDispalyName";
            this.checkBoxDispalyName.Size = new System.Drawing.Size(261, 17);
            this.checkBoxDispalyName.TabIndex = 5;
            this.checkBoxDispalyName.Text = "Utilise le nom du fichier au lieu du nom d\'affichage";
            this.checkBoxDispalyName.UseVisualStyleBackColor = true;

            this.checkBoxAddFeuilleFileNumber.AutoSize = true;
            this.checkBoxAddFeuilleFileNumber.Location = new System.Drawing.Point(13, 83);
            this.checkBoxAddFeuilleFileNumber.Name = "checkBoxAddFeuilleFileNumber";
            this.checkBoxAddFeuilleFileNumber.Size = new System.Drawing.Size(256, 17);
            this.checkBoxAddFeuilleFileNumber.TabIndex = 0;
            this.checkBoxAddFeuilleFileNumber.Text = "Ajoute le nombre de feuille dans le nom du fichier";
            this.checkBoxAddFeuilleFileNumber.UseVisualStyleBackColor = true;
            this.checkBoxAddFeuilleFileNumber.CheckedChanged += new System.EventHandler(this.checkBoxAddFeuilleFileNumber_CheckedChanged);

            this.groupBox5.Controls.Add(this.labelNbMessageSheet);
            this.groupBox5.Controls.Add(this.textBoxWarningNumberSheet);
            this.groupBox5.Location = new System.Drawing.Point(10, 569);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(412, 54);
            this.groupBox5.TabIndex = 13;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Divers";

            this.labelNbMessageSheet.AutoSize = true;
            this.labelNbMessageSheet.Location = new System.Drawing.Point(9, 24);
            this.labelNbMessageSheet.Name = "labelNbMessageSheet";
            this.labelNbMessageSheet.Size = new System.Drawing.Size(319, 13);
            this.labelNbMessageSheet.TabIndex = 20;
            this.labelNbMessageSheet.Text = "Message d\'avertissement si le nombre de mises en plan dépasse : ";

            this.textBoxWarningNumberSheet.Location = new System.Drawing.Point(329, 20);
            this.textBoxWarningNumberSheet.Name = "textBoxWarningNumberSheet";
            this.textBoxWarningNumberSheet.Size = new System.Drawing.Size(42, 20);
            this.textBoxWarningNumberSheet.TabIndex = 19;

            this.checkBoxUniquementDoublons.AutoSize = true;
            this.checkBoxUniquementDoublons.Enabled = false;
            this.checkBoxUniquementDoublons.Location = new System.Drawing.Point(9, 650);
            this.checkBoxUniquementDoublons.Name = "checkBoxUniquementDoublons";
            this.checkBoxUniquementDoublons.Size = new System.Drawing.Size(172, 17);
            this.checkBoxUniquementDoublons.TabIndex = 8;
            this.checkBoxUniquementDoublons.Text = "Uniquement si plusieurs feuilles";
            this.checkBoxUniquementDoublons.UseVisualStyleBackColor = true;
            this.checkBoxUniquementDoublons.Visible = false;

            this.checkBoxAddSubAssemblyNameExt.AutoSize = true;
            this.checkBoxAddSubAssemblyNameExt.Location = new System.Drawing.Point(9, 673);
            this.checkBoxAddSubAssemblyNameExt.Name = "checkBoxAddSubAssemblyNameExt";
            this.checkBoxAddSubAssemblyNameExt.Size = new System.Drawing.Size(196, 17);
            this.checkBoxAddSubAssemblyNameExt.TabIndex = 11;
            this.checkBoxAddSubAssemblyNameExt.Text = "Ajoute le nom du sous asm (externe)";
            this.checkBoxAddSubAssemblyNameExt.UseVisualStyleBackColor = true;
            this.checkBoxAddSubAssemblyNameExt.Visible = false;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxAddSubAssemblyNameExt);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBoxName);
            this.Controls.Add(this.checkBoxUniquementDoublons);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "Export_v25r1OptionsPageControl";
            this.Size = new System.Drawing.Size(531, 733);
            this.Load += new System.EventHandler(this.Export_v25r1OptionsPageControl_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBoxName.ResumeLayout(false);
            this.groupBoxName.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
