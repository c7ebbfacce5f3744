/*
 * Builds the main window that composes a unicom radio message for the current flight phase and
 * hands the finished text to a SendKeysToIvap helper. Each selector button, "Next", "Msg to Dest"
 * and the refresh timer follow one pattern. They write the chosen message, the checked-state flags
 * and the window position into static fields of CCommon. Then they call Module1.ProcMsg to rebuild
 * the text, and InitializeWindow to copy CCommon back into the controls. Text boxes write the
 * pilot's edits straight into CCommon. "Send" and "Less ..." store the window position and close
 * the form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using FSUIPC;

namespace EasyUnicom
{
	/// <summary>
	/// Main window EasyUnicom
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fires every 5000 ms (set in InitializeComponent), but rebuilds the window only while
		/// CCommon.AUTO_REFRESH is true.
		/// </summary>
		private System.Windows.Forms.Timer timerRefresh;
		private System.Windows.Forms.TextBox textBoxTrAlt;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton radioButtonDismiss;
		private RadioButton radioButtonBacktracking;
		/// <summary>
		/// Created once in the constructor; only buttonSend_Click uses it, passing the message box
		/// text as it stands.
		/// </summary>
		private SendKeysToIvap ivap;	// Class to simulate keys to IVAP (Infinite VAtsim Pilot Client) 
		/// <summary>
		/// Checked by the destination, apron, new level and TA handlers so that refilled values
		/// keep their DataUpdate state; the RWY, DEP and STAR handlers do not check it.
		/// </summary>
		private bool initializingWindow = false;	// set while InitializeWindow fills the text boxes, which is no edit by the pilot

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButtonHoldingAtRwy;
		private System.Windows.Forms.RadioButton radioButtonTaxiToRwy;
		private System.Windows.Forms.RadioButton radioButtonStartup;
		private System.Windows.Forms.RadioButton radioButtonFinal;
		private System.Windows.Forms.RadioButton radioButtonBase;
		private System.Windows.Forms.RadioButton radioButtonDownwind;
		private System.Windows.Forms.RadioButton radioButtonApproach;
		private System.Windows.Forms.RadioButton radioButtonDescend;
		private System.Windows.Forms.RadioButton radioButtonCruise;
		private System.Windows.Forms.RadioButton radioButtonClimb;
		private System.Windows.Forms.RadioButton radioButtonDeparture;
		private System.Windows.Forms.RadioButton radioButtonTakeoff;
		private System.Windows.Forms.RadioButton radioButtonThankYou;
		private System.Windows.Forms.RadioButton radioButtonOnBlocks;
		private System.Windows.Forms.RadioButton radioButtonTaxiToApron;
		private System.Windows.Forms.RadioButton radioButtonRwyVacated;

		// Message Box
		private System.Windows.Forms.RichTextBox boxMessage;
		
		// The buttons "Send", "Less ..." and "Next"
		private System.Windows.Forms.Button buttonSend; 
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Button buttonLess;
		 
		/// "RWY" text box
		private System.Windows.Forms.TextBox textBoxRwy;
		/// Label "RWY"
		private System.Windows.Forms.Label label3;
		/// APRON text box
		private System.Windows.Forms.TextBox textBoxApron;
		/// Label "APN"
		private System.Windows.Forms.Label label4;
		/// STAR text box
		private System.Windows.Forms.TextBox textBoxApp;
		/// Label "STAR"
		private System.Windows.Forms.Label label6;
		/// DEP / SID text box
		private System.Windows.Forms.TextBox textBoxDep;
		/// Label "DEP / SID"
		private System.Windows.Forms.Label label7;
		/// Text box for the new flight level
		private System.Windows.Forms.TextBox textBoxNewLevel;

		private System.Windows.Forms.Label label11;
		/// the button "msg to dest" toggles whether the message
		/// is addressed to the destination airport
		private System.Windows.Forms.Button buttonMsgToDest;
		/// Text box for destination airport
		private System.Windows.Forms.TextBox textBoxDestAirport;
		/// Label "DEST AP"
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Holds the refresh timer, so disposing it in Dispose also stops the timer.
		/// </summary>
		private System.ComponentModel.IContainer components;
		

		/// <summary>
		/// Order matters: the controls must exist before InitializeWindow writes to them, and
		/// ProcMsg must run first so the window shows the current message text.
		/// </summary>
		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Kept for the form's lifetime and used only by "Send".
			ivap = new SendKeysToIvap();

			// Rebuilds CCommon.msgTxt and related state from whatever CCommon holds when the
			// window opens.
			Module1.ProcMsg();
			InitializeWindow();

			// Raised while the window is open; both closing paths ("Send" and "Less ...") clear it
			// before calling Close.
			CCommon.END_PROCESS = true;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose releases the container; finalizer calls skip managed
			// objects and go straight to the base class.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButtonDismiss = new System.Windows.Forms.RadioButton();
			this.radioButtonThankYou = new System.Windows.Forms.RadioButton();
			this.radioButtonOnBlocks = new System.Windows.Forms.RadioButton();
			this.radioButtonTaxiToApron = new System.Windows.Forms.RadioButton();
			this.radioButtonRwyVacated = new System.Windows.Forms.RadioButton();
			this.radioButtonFinal = new System.Windows.Forms.RadioButton();
			this.radioButtonBase = new System.Windows.Forms.RadioButton();
			this.radioButtonDownwind = new System.Windows.Forms.RadioButton();
			this.radioButtonApproach = new System.Windows.Forms.RadioButton();
			this.radioButtonDescend = new System.Windows.Forms.RadioButton();
			this.radioButtonCruise = new System.Windows.Forms.RadioButton();
			this.radioButtonClimb = new System.Windows.Forms.RadioButton();
			this.radioButtonDeparture = new System.Windows.Forms.RadioButton();
			this.radioButtonTakeoff = new System.Windows.Forms.RadioButton();
			this.radioButtonHoldingAtRwy = new System.Windows.Forms.RadioButton();
			this.radioButtonTaxiToRwy = new System.Windows.Forms.RadioButton();
			this.radioButtonStartup = new System.Windows.Forms.RadioButton();
			this.boxMessage = new System.Windows.Forms.RichTextBox();
			this.buttonSend = new System.Windows.Forms.Button();
			this.textBoxRwy = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxApron = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.textBoxApp = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.textBoxDep = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.buttonLess = new System.Windows.Forms.Button();
			this.buttonNext = new System.Windows.Forms.Button();
			this.textBoxNewLevel = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.buttonMsgToDest = new System.Windows.Forms.Button();
			this.textBoxDestAirport = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.timerRefresh = new System.Windows.Forms.Timer(this.components);
			this.textBoxTrAlt = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.radioButtonBacktracking = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButtonBacktracking);
			this.groupBox1.Controls.Add(this.radioButtonDismiss);
			this.groupBox1.Controls.Add(this.radioButtonThankYou);
			this.groupBox1.Controls.Add(this.radioButtonOnBlocks);
			this.groupBox1.Controls.Add(this.radioButtonTaxiToApron);
			this.groupBox1.Controls.Add(this.radioButtonRwyVacated);
			this.groupBox1.Controls.Add(this.radioButtonFinal);
			this.groupBox1.Controls.Add(this.radioButtonBase);
			this.groupBox1.Controls.Add(this.radioButtonDownwind);
			this.groupBox1.Controls.Add(this.radioButtonApproach);
			this.groupBox1.Controls.Add(this.radioButtonDescend);
			this.groupBox1.Controls.Add(this.radioButtonCruise);
			this.groupBox1.Controls.Add(this.radioButtonClimb);
			this.groupBox1.Controls.Add(this.radioButtonDeparture);
			this.groupBox1.Controls.Add(this.radioButtonTakeoff);
			this.groupBox1.Controls.Add(this.radioButtonHoldingAtRwy);
			this.groupBox1.Controls.Add(this.radioButtonTaxiToRwy);
			this.groupBox1.Controls.Add(this.radioButtonStartup);
			this.groupBox1.Location = new System.Drawing.Point(14, 97);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(576, 236);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Messages";
			// 
			// radioButtonDismiss
			// 
			this.radioButtonDismiss.AutoSize = true;
			this.radioButtonDismiss.Location = new System.Drawing.Point(413, 189);
			this.radioButtonDismiss.Name = "radioButtonDismiss";
			this.radioButtonDismiss.Size = new System.Drawing.Size(96, 24);
			this.radioButtonDismiss.TabIndex = 16;
			this.radioButtonDismiss.Text = "Disregard";
			this.radioButtonDismiss.UseVisualStyleBackColor = true;
			this.radioButtonDismiss.CheckedChanged += new System.EventHandler(this.radioButtonDismiss_CheckedChanged);
			// 
			// radioButtonThankYou
			// 
			this.radioButtonThankYou.AutoSize = true;
			this.radioButtonThankYou.Location = new System.Drawing.Point(413, 159);
			this.radioButtonThankYou.Name = "radioButtonThankYou";
			this.radioButtonThankYou.Size = new System.Drawing.Size(100, 24);
			this.radioButtonThankYou.TabIndex = 15;
			this.radioButtonThankYou.Text = "Thank you";
			this.radioButtonThankYou.UseVisualStyleBackColor = true;
			this.radioButtonThankYou.CheckedChanged += new System.EventHandler(this.radioButtonThankYou_CheckedChanged);
			// 
			// radioButtonOnBlocks
			// 
			this.radioButtonOnBlocks.AutoSize = true;
			this.radioButtonOnBlocks.Location = new System.Drawing.Point(416, 128);
			this.radioButtonOnBlocks.Name = "radioButtonOnBlocks";
			this.radioButtonOnBlocks.Size = new System.Drawing.Size(97, 24);
			this.radioButtonOnBlocks.TabIndex = 14;
			this.radioButtonOnBlocks.Text = "On blocks";
			this.radioButtonOnBlocks.UseVisualStyleBackColor = true;
			this.radioButtonOnBlocks.CheckedChanged += new System.EventHandler(this.radioButtonOnBlocks_CheckedChanged);
			// 
			// radioButtonTaxiToApron
			// 
			this.radioButtonTaxiToApron.AutoSize = true;
			this.radioButtonTaxiToApron.Location = new System.Drawing.Point(413, 95);
			this.radioButtonTaxiToApron.Name = "radioButtonTaxiToApron";
			this.radioButtonTaxiToApron.Size = new System.Drawing.Size(118, 24);
			this.radioButtonTaxiToApron.TabIndex = 13;
			this.radioButtonTaxiToApron.Text = "Taxi to apron";
			this.radioButtonTaxiToApron.UseVisualStyleBackColor = true;
			this.radioButtonTaxiToApron.CheckedChanged += new System.EventHandler(this.radioButtonTaxiToApron_CheckedChanged);
			// 
			// radioButtonRwyVacated
			// 
			this.radioButtonRwyVacated.AutoSize = true;
			this.radioButtonRwyVacated.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.radioButtonRwyVacated.Location = new System.Drawing.Point(414, 65);
			this.radioButtonRwyVacated.Name = "radioButtonRwyVacated";
			this.radioButtonRwyVacated.Size = new System.Drawing.Size(117, 24);
			this.radioButtonRwyVacated.TabIndex = 12;
			this.radioButtonRwyVacated.Text = "Rwy vacated";
			this.radioButtonRwyVacated.UseVisualStyleBackColor = true;
			this.radioButtonRwyVacated.CheckedChanged += new System.EventHandler(this.radioButtonRwyVacated_CheckedChanged);
			// 
			// radioButtonFinal
			// 
			this.radioButtonFinal.AutoSize = true;
			this.radioButtonFinal.Location = new System.Drawing.Point(413, 35);
			this.radioButtonFinal.Name = "radioButtonFinal";
			this.radioButtonFinal.Size = new System.Drawing.Size(61, 24);
			this.radioButtonFinal.TabIndex = 11;
			this.radioButtonFinal.Text = "Final";
			this.radioButtonFinal.UseVisualStyleBackColor = true;
			this.radioButtonFinal.CheckedChanged += new System.EventHandler(this.radioButtonFinal_CheckedChanged);
			// 
			// radioButtonBase
			// 
			this.radioButtonBase.AutoSize = true;
			this.radioButtonBase.Location = new System.Drawing.Point(232, 189);
			this.radioButtonBase.Name = "radioButtonBase";
			this.radioButtonBase.Size = new System.Drawing.Size(64, 24);
			this.radioButtonBase.TabIndex = 10;
			this.radioButtonBase.Text = "Base";
			this.radioButtonBase.UseVisualStyleBackColor = true;
			this.radioButtonBase.CheckedChanged += new System.EventHandler(this.radioButtonBase_CheckedChanged);
			// 
			// radioButtonDownwind
			// 
			this.radioButtonDownwind.AutoSize = true;
			this.radioButtonDownwind.Location = new System.Drawing.Point(232, 159);
			this.radioButtonDownwind.Name = "radioButtonDownwind";
			this.radioButtonDownwind.Size = new System.Drawing.Size(100, 24);
			this.radioButtonDownwind.TabIndex = 9;
			this.radioButtonDownwind.Text = "Downwind";
			this.radioButtonDownwind.UseVisualStyleBackColor = true;
			this.radioButtonDownwind.CheckedChanged += new System.EventHandler(this.radioButtonDownwind_CheckedChanged);
			// 
			// radioButtonApproach
			// 
			this.radioButtonApproach.AutoSize = true;
			this.radioButtonApproach.Location = new System.Drawing.Point(232, 126);
			this.radioButtonApproach.Name = "radioButtonApproach";
			this.radioButtonApproach.Size = new System.Drawing.Size(96, 24);
			this.radioButtonApproach.TabIndex = 8;
			this.radioButtonApproach.Text = "Approach";
			this.radioButtonApproach.UseVisualStyleBackColor = true;
			this.radioButtonApproach.CheckedChanged += new System.EventHandler(this.radioButtonApproach_CheckedChanged);
			// 
			// radioButtonDescend
			// 
			this.radioButtonDescend.AutoSize = true;
			this.radioButtonDescend.Location = new System.Drawing.Point(232, 96);
			this.radioButtonDescend.Name = "radioButtonDescend";
			this.radioButtonDescend.Size = new System.Drawing.Size(88, 24);
			this.radioButtonDescend.TabIndex = 7;
			this.radioButtonDescend.Text = "descend";
			this.radioButtonDescend.UseVisualStyleBackColor = true;
			this.radioButtonDescend.CheckedChanged += new System.EventHandler(this.radioButtonDescend_CheckedChanged);
			// 
			// radioButtonCruise
			// 
			this.radioButtonCruise.AutoSize = true;
			this.radioButtonCruise.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.radioButtonCruise.Location = new System.Drawing.Point(232, 66);
			this.radioButtonCruise.Name = "radioButtonCruise";
			this.radioButtonCruise.Size = new System.Drawing.Size(72, 24);
			this.radioButtonCruise.TabIndex = 6;
			this.radioButtonCruise.Text = "Cruise";
			this.radioButtonCruise.UseVisualStyleBackColor = true;
			this.radioButtonCruise.CheckedChanged += new System.EventHandler(this.radioButtonCruise_CheckedChanged);
			// 
			// radioButtonClimb
			// 
			this.radioButtonClimb.AutoSize = true;
			this.radioButtonClimb.Location = new System.Drawing.Point(232, 35);
			this.radioButtonClimb.Name = "radioButtonClimb";
			this.radioButtonClimb.Size = new System.Drawing.Size(66, 24);
			this.radioButtonClimb.TabIndex = 5;
			this.radioButtonClimb.Text = "Climb";
			this.radioButtonClimb.UseVisualStyleBackColor = true;
			this.radioButtonClimb.CheckedChanged += new System.EventHandler(this.radioButtonClimb_CheckedChanged);
			// 
			// radioButtonDeparture
			// 
			this.radioButtonDeparture.AutoSize = true;
			this.radioButtonDeparture.Location = new System.Drawing.Point(35, 189);
			this.radioButtonDeparture.Name = "radioButtonDeparture";
			this.radioButtonDeparture.Size = new System.Drawing.Size(99, 24);
			this.radioButtonDeparture.TabIndex = 4;
			this.radioButtonDeparture.Text = "Departure";
			this.radioButtonDeparture.UseVisualStyleBackColor = true;
			this.radioButtonDeparture.CheckedChanged += new System.EventHandler(this.radioButtonDeparture_CheckedChanged);
			// 
			// radioButtonTakeoff
			// 
			this.radioButtonTakeoff.AutoSize = true;
			this.radioButtonTakeoff.Location = new System.Drawing.Point(34, 159);
			this.radioButtonTakeoff.Name = "radioButtonTakeoff";
			this.radioButtonTakeoff.Size = new System.Drawing.Size(81, 24);
			this.radioButtonTakeoff.TabIndex = 3;
			this.radioButtonTakeoff.Text = "Takeoff";
			this.radioButtonTakeoff.UseVisualStyleBackColor = true;
			this.radioButtonTakeoff.CheckedChanged += new System.EventHandler(this.radioButtonTakeoff_CheckedChanged);
			// 
			// radioButtonHoldingAtRwy
			// 
			this.radioButtonHoldingAtRwy.AutoSize = true;
			this.radioButtonHoldingAtRwy.Location = new System.Drawing.Point(34, 95);
			this.radioButtonHoldingAtRwy.Name = "radioButtonHoldingAtRwy";
			this.radioButtonHoldingAtRwy.Size = new System.Drawing.Size(121, 24);
			this.radioButtonHoldingAtRwy.TabIndex = 2;
			this.radioButtonHoldingAtRwy.Text = "Holding short";
			this.radioButtonHoldingAtRwy.UseVisualStyleBackColor = true;
			this.radioButtonHoldingAtRwy.CheckedChanged += new System.EventHandler(this.radioButtonHoldingAtRwy_CheckedChanged);
			// 
			// radioButtonTaxiToRwy
			// 
			this.radioButtonTaxiToRwy.AutoSize = true;
			this.radioButtonTaxiToRwy.Location = new System.Drawing.Point(34, 65);
			this.radioButtonTaxiToRwy.Name = "radioButtonTaxiToRwy";
			this.radioButtonTaxiToRwy.Size = new System.Drawing.Size(96, 24);
			this.radioButtonTaxiToRwy.TabIndex = 1;
			this.radioButtonTaxiToRwy.Text = "taxi to rwy";
			this.radioButtonTaxiToRwy.UseVisualStyleBackColor = true;
			this.radioButtonTaxiToRwy.CheckedChanged += new System.EventHandler(this.radioButtonTaxiToRwy_CheckedChanged);
			// 
			// radioButtonStartup
			// 
			this.radioButtonStartup.AutoSize = true;
			this.radioButtonStartup.Location = new System.Drawing.Point(34, 35);
			this.radioButtonStartup.Name = "radioButtonStartup";
			this.radioButtonStartup.Size = new System.Drawing.Size(80, 24);
			this.radioButtonStartup.TabIndex = 0;
			this.radioButtonStartup.Text = "Startup";
			this.radioButtonStartup.UseVisualStyleBackColor = true;
			this.radioButtonStartup.CheckedChanged += new System.EventHandler(this.radioButtonStartup_CheckedChanged);
			// 
			// boxMessage
			// 
			this.boxMessage.BackColor = System.Drawing.Color.Black;
			this.boxMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.boxMessage.ForeColor = System.Drawing.Color.LightGreen;
			this.boxMessage.Location = new System.Drawing.Point(12, 12);
			this.boxMessage.Name = "boxMessage";
			this.boxMessage.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this.boxMessage.Size = new System.Drawing.Size(724, 56);
			this.boxMessage.TabIndex = 1;
			this.boxMessage.TabStop = false;
			this.boxMessage.Text = "";
			this.boxMessage.TextChanged += new System.EventHandler(this.boxMessage_TextChanged);
			// 
			// buttonSend
			// 
			this.buttonSend.Location = new System.Drawing.Point(944, 18);
			this.buttonSend.Name = "buttonSend";
			this.buttonSend.Size = new System.Drawing.Size(79, 41);
			this.buttonSend.TabIndex = 0;
			this.buttonSend.Text = "Send";
			this.buttonSend.UseVisualStyleBackColor = true;
			this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
			// 
			// textBoxRwy
			// 
			this.textBoxRwy.Location = new System.Drawing.Point(710, 165);
			this.textBoxRwy.Name = "textBoxRwy";
			this.textBoxRwy.Size = new System.Drawing.Size(100, 26);
			this.textBoxRwy.TabIndex = 9;
			this.textBoxRwy.TabStop = false;
			this.textBoxRwy.TextChanged += new System.EventHandler(this.textBoxRwy_TextChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(616, 172);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(47, 20);
			this.label3.TabIndex = 8;
			this.label3.Text = "RWY";
			// 
			// textBoxApron
			// 
			this.textBoxApron.Location = new System.Drawing.Point(710, 215);
			this.textBoxApron.Name = "textBoxApron";
			this.textBoxApron.Size = new System.Drawing.Size(100, 26);
			this.textBoxApron.TabIndex = 11;
			this.textBoxApron.TabStop = false;
			this.textBoxApron.TextChanged += new System.EventHandler(this.textBoxApron_TextChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(616, 222);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(41, 20);
			this.label4.TabIndex = 10;
			this.label4.Text = "APN";
			// 
			// textBoxApp
			// 
			this.textBoxApp.Location = new System.Drawing.Point(927, 165);
			this.textBoxApp.Name = "textBoxApp";
			this.textBoxApp.Size = new System.Drawing.Size(100, 26);
			this.textBoxApp.TabIndex = 17;
			this.textBoxApp.TabStop = false;
			this.textBoxApp.TextChanged += new System.EventHandler(this.textBoxApp_TextChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(837, 172);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(52, 20);
			this.label6.TabIndex = 16;
			this.label6.Text = "STAR";
			// 
			// textBoxDep
			// 
			this.textBoxDep.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.textBoxDep.Location = new System.Drawing.Point(927, 113);
			this.textBoxDep.Name = "textBoxDep";
			this.textBoxDep.Size = new System.Drawing.Size(100, 26);
			this.textBoxDep.TabIndex = 15;
			this.textBoxDep.TabStop = false;
			this.textBoxDep.TextChanged += new System.EventHandler(this.textBoxDep_TextChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(837, 119);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(82, 20);
			this.label7.TabIndex = 14;
			this.label7.Text = "DEP / SID";
			this.label7.UseWaitCursor = true;
			// 
			// buttonLess
			// 
			this.buttonLess.Location = new System.Drawing.Point(753, 18);
			this.buttonLess.Name = "buttonLess";
			this.buttonLess.Size = new System.Drawing.Size(79, 41);
			this.buttonLess.TabIndex = 18;
			this.buttonLess.TabStop = false;
			this.buttonLess.Text = "Less ...";
			this.buttonLess.UseVisualStyleBackColor = true;
			this.buttonLess.Click += new System.EventHandler(this.buttonLess_Click);
			// 
			// buttonNext
			// 
			this.buttonNext.Location = new System.Drawing.Point(850, 18);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(79, 41);
			this.buttonNext.TabIndex = 3;
			this.buttonNext.TabStop = false;
			this.buttonNext.Text = "Next";
			this.buttonNext.UseVisualStyleBackColor = true;
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// textBoxNewLevel
			// 
			this.textBoxNewLevel.Location = new System.Drawing.Point(926, 214);
			this.textBoxNewLevel.Name = "textBoxNewLevel";
			this.textBoxNewLevel.Size = new System.Drawing.Size(100, 26);
			this.textBoxNewLevel.TabIndex = 27;
			this.textBoxNewLevel.TabStop = false;
			this.textBoxNewLevel.TextChanged += new System.EventHandler(this.textBoxNewLevel_TextChanged);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(839, 219);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(73, 20);
			this.label11.TabIndex = 26;
			this.label11.Text = "NXT LVL";
			// 
			// buttonMsgToDest
			// 
			this.buttonMsgToDest.Location = new System.Drawing.Point(902, 269);
			this.buttonMsgToDest.Name = "buttonMsgToDest";
			this.buttonMsgToDest.Size = new System.Drawing.Size(126, 41);
			this.buttonMsgToDest.TabIndex = 28;
			this.buttonMsgToDest.TabStop = false;
			this.buttonMsgToDest.Text = "Msg to Dest";
			this.buttonMsgToDest.UseVisualStyleBackColor = true;
			this.buttonMsgToDest.Click += new System.EventHandler(this.buttonMsgToDest_Click);
			// 
			// textBoxDestAirport
			// 
			this.textBoxDestAirport.Location = new System.Drawing.Point(710, 113);
			this.textBoxDestAirport.Name = "textBoxDestAirport";
			this.textBoxDestAirport.Size = new System.Drawing.Size(100, 26);
			this.textBoxDestAirport.TabIndex = 30;
			this.textBoxDestAirport.TabStop = false;
			this.textBoxDestAirport.TextChanged += new System.EventHandler(this.textBoxDestAirport_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(612, 119);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(77, 20);
			this.label1.TabIndex = 29;
			this.label1.Text = "DEST AP";
			// 
			// timerRefresh
			// 
			this.timerRefresh.Enabled = true;
			this.timerRefresh.Interval = 5000;
			this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
			// 
			// textBoxTrAlt
			// 
			this.textBoxTrAlt.Location = new System.Drawing.Point(710, 269);
			this.textBoxTrAlt.Name = "textBoxTrAlt";
			this.textBoxTrAlt.Size = new System.Drawing.Size(100, 26);
			this.textBoxTrAlt.TabIndex = 32;
			this.textBoxTrAlt.TabStop = false;
			this.textBoxTrAlt.TextChanged += new System.EventHandler(this.textBoxTrAlt_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(616, 276);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 20);
			this.label2.TabIndex = 31;
			this.label2.Text = "TA";
			// 
			// radioButtonBacktracking
			// 
			this.radioButtonBacktracking.AutoSize = true;
			this.radioButtonBacktracking.Location = new System.Drawing.Point(35, 128);
			this.radioButtonBacktracking.Name = "radioButtonBacktracking";
			this.radioButtonBacktracking.Size = new System.Drawing.Size(119, 24);
			this.radioButtonBacktracking.TabIndex = 17;
			this.radioButtonBacktracking.Text = "Backtracking";
			this.radioButtonBacktracking.UseVisualStyleBackColor = true;
			this.radioButtonBacktracking.CheckedChanged += new System.EventHandler(this.radioButtonBacktracking_CheckedChanged);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1039, 381);
			this.Controls.Add(this.textBoxTrAlt);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBoxDestAirport);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonMsgToDest);
			this.Controls.Add(this.textBoxNewLevel);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.buttonLess);
			this.Controls.Add(this.textBoxApp);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.textBoxDep);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.textBoxApron);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textBoxRwy);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.buttonSend);
			this.Controls.Add(this.boxMessage);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "EasyUnicom                                         (c) Jane Doe 2010";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		/// <summary>
		/// Moves to the phase after CCommon.lastMsg.messageType. For example, TAKEOFF leads to the
		/// airborne message and swaps the Takeoff flag for the Departure flag. Unlike the radio
		/// handlers, it also stores the new message as lastMsg, so repeated presses walk through
		/// the whole sequence. HOLDING_AT_RWY, BACKTRACKING and TAXI_FOR_DEPARTURE all lead to
		/// takeoff.
		/// </summary>
		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			switch(CCommon.lastMsg.messageType)
			{
				// First step: no flag is set yet, so only the Startup flag is raised and nothing
				// is cleared.
				case MessageType.NONE:
					CCommon.forceMsg = true;
					CCommon.newMsg = CCommon.startup;
					CCommon.lastMsg = CCommon.newMsg;

					CCommon.radioButtonStartup = true;
					break;
				case MessageType.STARTUP:
					CCommon.forceMsg = true;
					CCommon.newMsg = CCommon.taxiForDeparture;
					CCommon.lastMsg = CCommon.newMsg;

					CCommon.radioButtonTaxiToRwy = true;
					CCommon.radioButtonStartup = false;
					break;
				case MessageType.TAXI_FOR_DEPARTURE:
					CCommon.forceMsg = true;
					CCommon.newMsg = CCommon.takeoff;
					CCommon.lastMsg = CCommon.newMsg;
					
					CCommon.radioButtonTakeoff = true;
					CCommon.radioButtonTaxiToRwy = false;
					break;
				case MessageType.HOLDING_AT_RWY:
					CCommon.forceMsg = true;
					CCommon.newMsg = CCommon.takeoff;
					CCommon.lastMsg = CCommon.newMsg;

					CCommon.radioButtonTakeoff = true;
					CCommon.radioButtonHoldingAtRwy = false;
					break;
				case MessageType.BACKTRACKING:
					CCommon.forceMsg = true;
					CCommon.newMsg = CCommon.takeoff;
					CCommon.lastMsg = CCommon.newMsg;

					CCommon.radioButtonTakeoff = true;
					CCommon.radioButtonBacktracking = false;
					break;
				case MessageType.TAKEOFF:
					CCommon.forceMsg = true;
					CCommon.newMsg = CCommon.airborne;
					CCommon.lastMsg = CCommon.newMsg;

					CCommon.radioButtonDeparture = true;
					CCommon.radioButtonTakeoff = false;
					break;
				case MessageType.AIRBORNE:
					CCommon.forceMsg = true;
					CCommon.newMsg = CCommon.climb;
					CCommon.lastMsg = CCommon.newMsg;

					CCommon.radioButtonClimb = true;								
					CCommon.radioButtonDeparture = false;
					break;
				case MessageType.CLIMB:
					CCommon.forceMsg = true; 
					CCommon.newMsg = CCommon.cruise;
					CCommon.lastMsg = CCommon.newMsg;
					
					CCommon.radioButtonClimb = false;
					CCommon.radioButtonCruise = true;																
					break;
				case MessageType.CRUISE:
					CCommon.forceMsg = true;
					CCommon.newMsg = CCommon.descend;
					CCommon.lastMsg = CCommon.newMsg;

					CCommon.radioButtonCruise = false;
					CCommon.radioButtonDescend = true;
					break;
				case MessageType.DESCEND:
					CCommon.forceMsg = true;
					CCommon.newMsg = CCommon.approach;
					CCommon.lastMsg = CCommon.newMsg;

					CCommon.radioButtonDescend = false;
					CCommon.radioButtonApproach = true;
					break;
				case MessageType.APPROACH:
					CCommon.forceMsg = true;
					CCommon.newMsg = CCommon.downwind;
					CCommon.lastMsg = CCommon.newMsg;

					CCommon.radioButtonApproach = false;
					CCommon.radioButtonDownwind = true;
					break;
				case MessageType.DOWNWIND:
					CCommon.forceMsg = true;
					CCommon.newMsg = CCommon.@base;
					CCommon.lastMsg = CCommon.newMsg;

					CCommon.radioButtonBase = true;
					CCommon.radioButtonDownwind = false;
					break;
				case MessageType.BASE:
					CCommon.forceMsg = true;
					CCommon.newMsg = CCommon.final;
					CCommon.lastMsg = CCommon.newMsg;

					CCommon.radioButtonFinal = true;
					CCommon.radioButtonBase = false;
					break;
				case MessageType.FINAL:
					CCommon.forceMsg = true;
					CCommon.newMsg = CCommon.rwyVacated;
					CCommon.lastMsg = CCommon.newMsg;

					CCommon.radioButtonRwyVacated = true;
					CCommon.radioButtonFinal = false;
					break;
				case MessageType.RWY_VACATED:
					CCommon.forceMsg = true;
					CCommon.newMsg = CCommon.taxiToApron;
					CCommon.lastMsg = CCommon.newMsg;

					CCommon.radioButtonTaxiToApron = true;
					CCommon.radioButtonRwyVacated = false;
					break;
				// On blocks is the last step; a lastMsg of that type falls through to the default
				// branch.
				case MessageType.TAXI_TO_APRON:
					CCommon.forceMsg = true;
					CCommon.newMsg = CCommon.onBlocks;
					CCommon.lastMsg = CCommon.newMsg;

					CCommon.radioButtonOnBlocks = true;
					CCommon.radioButtonTaxiToApron = false;
					break;
				// Any type not listed, such as the on-blocks message, is offered again without
				// setting forceMsg and without touching any flag.
				default :
					CCommon.newMsg = CCommon.lastMsg;
					break;
			}
			// Reprocesses and redraws. Writing a radio button's Checked state here also runs that
			// button's CheckedChanged handler.
			Module1.ProcMsg();
			InitializeWindow();
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Sends the message box text, re-enables auto refresh and closes the window.
		/// </summary>
		private void buttonSend_Click(object sender, System.EventArgs e)
		{
			// Thank-you and disregard messages are not recorded as lastMsg, so "Next" continues
			// from the flight phase sent before them. For example, after Cruise then Thank you,
			// "Next" offers descend.
			if(CCommon.newMsg != CCommon.thankYou && CCommon.newMsg != CCommon.dismiss)
			{
				CCommon.lastMsg = CCommon.newMsg;
			}
			
			// Clears the forceMsg flag that every selection and "Next" step sets.
			CCommon.forceMsg = false;
			CCommon.Form1Pos = this.Location;


			// Sends the text exactly as shown, including any manual edits the pilot typed into the
			// box.
			ivap.SendMsg(boxMessage.Text);
					

			// Turns timer refreshes back on after a manual message edit switched them off.
			CCommon.AUTO_REFRESH = true;
			CCommon.Form1Pos = this.Location;
			Module1.ProcMsg();
			InitializeWindow();
			// Cleared before Close, as in buttonLess_Click.
			CCommon.END_PROCESS = false;
			Close();

		}

		/// <summary>
		/// Closes without sending; the position is still stored in CCommon.Form1Pos.
		/// </summary>
		private void buttonLess_Click(object sender, System.EventArgs e)
		{
			CCommon.Form1Pos = this.Location;
			CCommon.END_PROCESS = false;
			Close();
		}

		/// <summary>
		/// Acts only when this button becomes checked. Siblings being unchecked also raise
		/// CheckedChanged, but they fail the test. ResetRadioButton clears every flag, so only this
		/// one is true when InitializeWindow copies the flags back. Unlike the other radio
		/// handlers, this one also sets lastMsg.
		/// </summary>
		private void radioButtonStartup_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonStartup.Checked == true)
			{
				ResetRadioButton();
				CCommon.Form1Pos = this.Location;
				CCommon.radioButtonStartup = true;
				CCommon.newMsg = CCommon.startup;
				CCommon.lastMsg = CCommon.newMsg;
				CCommon.forceMsg = true;
				Module1.ProcMsg();
				InitializeWindow();
			}
		}

		/// <summary>
		/// Selects the taxi-for-departure message. lastMsg stays as it was until "Send" records
		/// this choice.
		/// </summary>
		private void radioButtonTaxiToRwy_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonTaxiToRwy.Checked == true)
			{
				ResetRadioButton();
				CCommon.Form1Pos = this.Location;
				CCommon.radioButtonTaxiToRwy = true;
				CCommon.newMsg = CCommon.taxiForDeparture;
				CCommon.forceMsg = true;
				Module1.ProcMsg();
				InitializeWindow();
			}
		}

		/// <summary>
		/// Selects the holding-at-runway message; "Next" from it goes to takeoff.
		/// </summary>
		private void radioButtonHoldingAtRwy_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonHoldingAtRwy.Checked == true)
			{
				ResetRadioButton();
				CCommon.Form1Pos = this.Location;
				CCommon.radioButtonHoldingAtRwy = true;
				CCommon.newMsg = CCommon.holdingAtRwy;
				CCommon.forceMsg = true;
				Module1.ProcMsg();
				InitializeWindow();
			}
		}

		/// <summary>
		/// Selects the takeoff message; lastMsg is left unchanged.
		/// </summary>
		private void radioButtonTakeoff_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonTakeoff.Checked == true)
			{
				ResetRadioButton();
				CCommon.Form1Pos = this.Location;
				CCommon.radioButtonTakeoff = true;
				CCommon.newMsg = CCommon.takeoff;
				CCommon.forceMsg = true;
				Module1.ProcMsg();
				InitializeWindow();
			}
		}

		/// <summary>
		/// The "Departure" button selects the airborne message, matching what "Next" offers after
		/// TAKEOFF.
		/// </summary>
		private void radioButtonDeparture_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonDeparture.Checked == true)
			{
				ResetRadioButton();
				CCommon.Form1Pos = this.Location;
				CCommon.radioButtonDeparture = true;
				CCommon.newMsg = CCommon.airborne;
				CCommon.forceMsg = true;
				Module1.ProcMsg();
				InitializeWindow();
			}
		}

		/// <summary>
		/// Selects the climb message; lastMsg is left unchanged.
		/// </summary>
		private void radioButtonClimb_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonClimb.Checked == true)
			{
				ResetRadioButton();
				CCommon.Form1Pos = this.Location;
				CCommon.radioButtonClimb = true;
				CCommon.newMsg = CCommon.climb;
				CCommon.forceMsg = true;
				Module1.ProcMsg();
				InitializeWindow();
			}
		}

		/// <summary>
		/// Selects the cruise message; lastMsg is left unchanged.
		/// </summary>
		private void radioButtonCruise_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonCruise.Checked == true)
			{
				ResetRadioButton();
				CCommon.Form1Pos = this.Location;
				CCommon.radioButtonCruise = true;
				CCommon.newMsg = CCommon.cruise;
				CCommon.forceMsg = true;
				Module1.ProcMsg();
				InitializeWindow();
			}
		}

		/// <summary>
		/// Selects the descend message; lastMsg is left unchanged.
		/// </summary>
		private void radioButtonDescend_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonDescend.Checked == true)
			{
				ResetRadioButton();
				CCommon.Form1Pos = this.Location;
				CCommon.radioButtonDescend = true;
				CCommon.newMsg = CCommon.descend;
				CCommon.forceMsg = true;
				Module1.ProcMsg();
				InitializeWindow();
			}
		}

		/// <summary>
		/// Selects the approach message; lastMsg is left unchanged.
		/// </summary>
		private void radioButtonApproach_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonApproach.Checked == true)
			{
				ResetRadioButton();
				CCommon.Form1Pos = this.Location;
				CCommon.radioButtonApproach = true;
				CCommon.newMsg = CCommon.approach;
				CCommon.forceMsg = true;
				Module1.ProcMsg();
				InitializeWindow();
			}
		}

		/// <summary>
		/// Selects the downwind message; lastMsg is left unchanged.
		/// </summary>
		private void radioButtonDownwind_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonDownwind.Checked == true)
			{
				ResetRadioButton();
				CCommon.Form1Pos = this.Location;
				CCommon.radioButtonDownwind = true;
				CCommon.newMsg = CCommon.downwind;
				CCommon.forceMsg = true;
				Module1.ProcMsg();
				InitializeWindow();
			}
		}

		/// <summary>
		/// Selects the base message (the field name needs @ because base is a keyword); lastMsg is
		/// left unchanged.
		/// </summary>
		private void radioButtonBase_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonBase.Checked == true)
			{
				ResetRadioButton();
				CCommon.Form1Pos = this.Location;
				CCommon.radioButtonBase = true;
				CCommon.newMsg = CCommon.@base;
				CCommon.forceMsg = true;
				Module1.ProcMsg();
				InitializeWindow();
			}
		}

		/// <summary>
		/// Selects the final message; lastMsg is left unchanged.
		/// </summary>
		private void radioButtonFinal_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonFinal.Checked == true)
			{
				ResetRadioButton();
				CCommon.Form1Pos = this.Location;
				CCommon.radioButtonFinal = true;
				CCommon.newMsg = CCommon.final;
				CCommon.forceMsg = true;
				Module1.ProcMsg();
				InitializeWindow();
			}
		}

		/// <summary>
		/// Selects the runway-vacated message; lastMsg is left unchanged.
		/// </summary>
		private void radioButtonRwyVacated_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonRwyVacated.Checked == true)
			{
				ResetRadioButton();
				CCommon.Form1Pos = this.Location;
				CCommon.radioButtonRwyVacated = true;
				CCommon.newMsg = CCommon.rwyVacated;
				CCommon.forceMsg = true;
				Module1.ProcMsg();
				InitializeWindow();
			}
		}

		/// <summary>
		/// Selects the taxi-to-apron message; lastMsg is left unchanged.
		/// </summary>
		private void radioButtonTaxiToApron_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonTaxiToApron.Checked == true)
			{
				ResetRadioButton();
				CCommon.Form1Pos = this.Location;
				CCommon.radioButtonTaxiToApron = true;
				CCommon.newMsg = CCommon.taxiToApron;
				CCommon.forceMsg = true;
				Module1.ProcMsg();
				InitializeWindow();
			}
		}

		/// <summary>
		/// Selects the on-blocks message; "Next" from on blocks only repeats it.
		/// </summary>
		private void radioButtonOnBlocks_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonOnBlocks.Checked == true)
			{
				ResetRadioButton();
				CCommon.Form1Pos = this.Location;
				CCommon.radioButtonOnBlocks = true;
				CCommon.newMsg = CCommon.onBlocks;
				CCommon.forceMsg = true;
				Module1.ProcMsg();
				InitializeWindow();
			}
		}

		/// <summary>
		/// Selects the thank-you message. "Send" will not store it as lastMsg.
		/// </summary>
		private void radioButtonThankYou_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonThankYou.Checked == true)
			{
				ResetRadioButton();
				CCommon.Form1Pos = this.Location;
				CCommon.radioButtonThankYou = true;
				CCommon.newMsg = CCommon.thankYou;
				CCommon.forceMsg = true;
				Module1.ProcMsg();
				InitializeWindow();	
			}
		}


		private void textBoxOrgAirport_TextChanged(object sender, System.EventArgs e)
		{
			CCommon.orgAirport.update = DataUpdate.MANUAL;
		}

		/// <summary>
		/// Stores the text upper-cased while leaving the box as typed: "abc" is stored as "ABC".
		/// The next InitializeWindow then writes "ABC" back into the box.
		/// </summary>
		private void textBoxDestAirport_TextChanged(object sender, System.EventArgs e)
		{
			if(!initializingWindow)
			{
				CCommon.destAirport.update = DataUpdate.MANUAL;
			}

			CCommon.destAirport.value = textBoxDestAirport.Text.ToUpper();

		}

		/// <summary>
		/// Marks the runway as MANUAL on every change, including the refill done by
		/// InitializeWindow.
		/// </summary>
		private void textBoxRwy_TextChanged(object sender, System.EventArgs e)
		{
			CCommon.rwy.update = DataUpdate.MANUAL;
			CCommon.rwy.value = textBoxRwy.Text;
		}

		/// <summary>
		/// Marks the apron as MANUAL only on pilot edits; the value is copied either way.
		/// </summary>
		private void textBoxApron_TextChanged(object sender, System.EventArgs e)
		{
			if(!initializingWindow)
			{
				CCommon.apron.update = DataUpdate.MANUAL;
			}
			CCommon.apron.value = textBoxApron.Text;

		}

		private void textBoxFL_TextChanged(object sender, System.EventArgs e)
		{
			CCommon.fl.update = DataUpdate.MANUAL;
		}

		/// <summary>
		/// Like the RWY handler, this marks MANUAL on every change, including refills.
		/// </summary>
		private void textBoxDep_TextChanged(object sender, System.EventArgs e)
		{
			CCommon.dep.update = DataUpdate.MANUAL;
			CCommon.dep.value = textBoxDep.Text;
		}

		/// <summary>
		/// Like the RWY handler, this marks MANUAL on every change, including refills.
		/// </summary>
		private void textBoxApp_TextChanged(object sender, System.EventArgs e)
		{
			CCommon.app.update = DataUpdate.MANUAL;
			CCommon.app.value = textBoxApp.Text;
		}

		private void label5_Click(object sender, System.EventArgs e)
		{
			
		}

		private void textBoxAcType_TextChanged(object sender, System.EventArgs e)
		{
			CCommon.acType.update = DataUpdate.MANUAL;
			CCommon.acType.value = textBoxApp.Text;
		}

		/// <summary>
		/// Copies CCommon back into the controls. Setting a radio button to true runs its handler,
		/// which calls ProcMsg and InitializeWindow again. In that inner call every value already
		/// matches, so no further CheckedChanged fires and the recursion stops one level deep.
		/// </summary>
		private void InitializeWindow()
		{
			// set radio buttons
			Location = CCommon.Form1Pos;
			// Restores the position saved by the caller before the controls are refreshed.
			radioButtonStartup.Checked = CCommon.radioButtonStartup;
			radioButtonTaxiToRwy.Checked = CCommon.radioButtonTaxiToRwy;
			radioButtonHoldingAtRwy.Checked = CCommon.radioButtonHoldingAtRwy;
			radioButtonBacktracking.Checked = CCommon.radioButtonBacktracking;
			radioButtonTakeoff.Checked = CCommon.radioButtonTakeoff;
			radioButtonDeparture.Checked = CCommon.radioButtonDeparture;
			radioButtonClimb.Checked = CCommon.radioButtonClimb;
			radioButtonCruise.Checked = CCommon.radioButtonCruise;
			radioButtonDescend.Checked = CCommon.radioButtonDescend;
			radioButtonApproach.Checked = CCommon.radioButtonApproach;
			radioButtonDownwind.Checked = CCommon.radioButtonDownwind;
			radioButtonBase.Checked = CCommon.radioButtonBase;
			radioButtonFinal.Checked = CCommon.radioButtonFinal;
			radioButtonRwyVacated.Checked = CCommon.radioButtonRwyVacated;
			radioButtonTaxiToApron.Checked = CCommon.radioButtonTaxiToApron;
			radioButtonOnBlocks.Checked = CCommon.radioButtonOnBlocks;
			radioButtonThankYou.Checked = CCommon.radioButtonThankYou;
			
			// set text boxes
			initializingWindow = true;
			// These assignments run inside the initializingWindow window, so the guarded handlers
			// copy the values without marking them MANUAL.
			textBoxDestAirport.Text = CCommon.destAirport.value;
			textBoxRwy.Text = CCommon.rwy.value;
			textBoxApron.Text = CCommon.apron.value;
			textBoxNewLevel.Text = CCommon.newLevel.value;
			textBoxDep.Text = CCommon.dep.value;
			textBoxApp.Text = CCommon.app.value;

			// set message box
			boxMessage.Text = CCommon.msgTxt;

			// set window title
			this.Text = CCommon.winTitle;

			// Set last, still inside the guard. Its handler also parses the value into
			// CCommon.transitionAltitude.
			textBoxTrAlt.Text = CCommon.trAlt.value;
			initializingWindow = false;
		}

		/// <summary>
		/// Clears all 18 checked-state flags, including Dismiss, so each handler can then raise
		/// exactly one.
		/// </summary>
		private void ResetRadioButton()
		{
			CCommon.radioButtonStartup = false;
			CCommon.radioButtonTaxiToRwy = false;
			CCommon.radioButtonHoldingAtRwy = false;
			CCommon.radioButtonBacktracking = false;
			CCommon.radioButtonTakeoff = false;
			CCommon.radioButtonDeparture = false;
			CCommon.radioButtonClimb = false;
			CCommon.radioButtonCruise = false;
			CCommon.radioButtonDescend = false;
			CCommon.radioButtonApproach = false;
			CCommon.radioButtonDownwind = false;
			CCommon.radioButtonBase = false;
			CCommon.radioButtonFinal = false;
			CCommon.radioButtonRwyVacated = false;
			CCommon.radioButtonTaxiToApron = false;
			CCommon.radioButtonOnBlocks = false;
			CCommon.radioButtonThankYou = false;
			CCommon.radioButtonDismiss = false;
		}

		/// <summary>
		/// Copies the value first, then marks it MANUAL only when the pilot typed it.
		/// </summary>
		private void textBoxNewLevel_TextChanged(object sender, System.EventArgs e)
		{
			CCommon.newLevel.value = textBoxNewLevel.Text;
			if(!initializingWindow)
			{
				CCommon.newLevel.update = DataUpdate.MANUAL;
			}
		}

		/// <summary>
		/// Toggles addressing to the destination airport and rebuilds the text at once, so the
		/// message box reflects the new addressee.
		/// </summary>
		private void buttonMsgToDest_Click(object sender, System.EventArgs e)
		{
			if(CCommon.msgToDest == true)
			{
				CCommon.msgToDest = false;
			}
			else
			{
				CCommon.msgToDest = true;
			}

			CCommon.Form1Pos = this.Location;
			Module1.ProcMsg();
			InitializeWindow();
		}

		/// <summary>
		/// Periodic rebuild from CCommon. It is skipped after a manual message edit so the pilot's
		/// text is not overwritten.
		/// </summary>
		private void timerRefresh_Tick(object sender, System.EventArgs e)
		{
			if(CCommon.AUTO_REFRESH == true)
			{
				CCommon.Form1Pos = this.Location;
				Module1.ProcMsg();
				InitializeWindow();
			}
			
		}

		/// <summary>
		/// A text that differs from CCommon.msgTxt can only come from typing, because
		/// InitializeWindow writes msgTxt itself. Such an edit turns auto refresh off and shows the
		/// text in yellow; text that matches msgTxt shows green while refresh is on.
		/// </summary>
		private void boxMessage_TextChanged(object sender, System.EventArgs e)
		{
			if(CCommon.msgTxt != boxMessage.Text)
			{
				CCommon.AUTO_REFRESH = false;
			}

			if(CCommon.AUTO_REFRESH == true)
			{
				boxMessage.ForeColor = Color.LightGreen;
			}
			else
			{
				boxMessage.ForeColor = Color.Yellow;
			}
		}

		/// <summary>
		/// Parses the TA into CCommon.transitionAltitude as a 16-bit integer.
		/// </summary>
		private void textBoxTrAlt_TextChanged(object sender, System.EventArgs e)
		{
			CCommon.trAlt.value = textBoxTrAlt.Text;
			if(!initializingWindow)
			{
				CCommon.trAlt.update = DataUpdate.MANUAL;
			}


			// "5000" gives 5000. "abc" fails to parse, and "40000" overflows Int16's maximum of
			// 32767; both clear the box.
			try
			{
				CCommon.transitionAltitude = Convert.ToInt16(CCommon.trAlt.value);
			}
			catch(Exception) 
			{
				// Clearing runs this handler again with "". That also fails to parse, and setting
				// "" again raises no further event. CCommon.trAlt.value ends up "", and
				// transitionAltitude keeps its previous number.
				textBoxTrAlt.Text = "";
			}
		}

		/// <summary>
		/// Selects the disregard message. Like thank you, "Send" does not record it as lastMsg.
		/// </summary>
		private void radioButtonDismiss_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonDismiss.Checked == true)
			{
				ResetRadioButton();
				CCommon.Form1Pos = this.Location;
				CCommon.radioButtonDismiss = true;
				CCommon.newMsg = CCommon.dismiss;
				CCommon.forceMsg = true;
				Module1.ProcMsg();
				InitializeWindow();
			}
		}

		/// <summary>
		/// Selects the backtracking message; "Next" from it goes to takeoff.
		/// </summary>
		private void radioButtonBacktracking_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonBacktracking.Checked == true)
			{
				ResetRadioButton();
				CCommon.Form1Pos = this.Location;
				CCommon.radioButtonBacktracking = true;
				CCommon.newMsg = CCommon.backtracking;
				CCommon.forceMsg = true;
				Module1.ProcMsg();
				InitializeWindow();
			}
		}
		
	}
}
