/*
 * Shows one generated radio message in a small window, lets the user step through flight phases,
 * and types the text out through a SendKeysToIvap instance. All state lives in static CCommon
 * fields. Each handler first sets flags such as forceMsg, newMsg, lastMsg and the radioButton*
 * values, then calls Module1.ProcMsg, then copies msgTxt and winTitle back into the box and title.
 * The flags must be set before ProcMsg and the results read after it. A timer repeats that refresh
 * every 5000 ms while AUTO_REFRESH holds, and editing the text by hand clears that flag so the
 * edit is not overwritten.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EasyUnicom
{
	public class MainWindow : System.Windows.Forms.Form
	{
		private SendKeysToIvap ivap;
		private System.Windows.Forms.RichTextBox boxMessage;
		private System.Windows.Forms.Button buttonMore;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Button buttonSend;
		private System.Windows.Forms.Timer timerRefresh;
		/// <summary>
		/// Container that owns timerRefresh, because the timer is constructed with it;
		/// DisposeComponents releases both together.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		public MainWindow()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			// The sender is created before the first ProcMsg so every handler can use it.
			ivap = new SendKeysToIvap();
			
			Module1.ProcMsg();
			
			this.Location = CCommon.Form1Pos;
			boxMessage.Text = CCommon.msgTxt;
			this.Text = CCommon.winTitle;
			// Stays true unless the window closes through buttonMore, which clears it just before
			// Close.
			CCommon.END_PROCESS = true;
		}
		
		private void DisposeComponents()
		{
			if (components != null) {
				components.Dispose();
			}
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.boxMessage = new System.Windows.Forms.RichTextBox();
			this.buttonMore = new System.Windows.Forms.Button();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonSend = new System.Windows.Forms.Button();
			this.timerRefresh = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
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
			this.boxMessage.TabIndex = 0;
			this.boxMessage.TabStop = false;
			this.boxMessage.Text = "";
			this.boxMessage.TextChanged += new System.EventHandler(this.boxMessage_TextChanged);
			// 
			// buttonMore
			// 
			this.buttonMore.Location = new System.Drawing.Point(753, 18);
			this.buttonMore.Name = "buttonMore";
			this.buttonMore.Size = new System.Drawing.Size(79, 41);
			this.buttonMore.TabIndex = 1;
			this.buttonMore.Text = "More";
			this.buttonMore.UseVisualStyleBackColor = true;
			this.buttonMore.Click += new System.EventHandler(this.buttonMore_Click);
			// 
			// buttonNext
			// 
			this.buttonNext.Location = new System.Drawing.Point(850, 18);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(79, 41);
			this.buttonNext.TabIndex = 2;
			this.buttonNext.Text = "Next";
			this.buttonNext.UseVisualStyleBackColor = true;
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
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
			// timerRefresh
			// 
			this.timerRefresh.Enabled = true;
			this.timerRefresh.Interval = 5000;
			this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
			// 
			// MainWindow
			// 
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1035, 97);
			this.Controls.Add(this.buttonSend);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.buttonMore);
			this.Controls.Add(this.boxMessage);
			this.MaximizeBox = false;
			this.Name = "MainWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "EasyUnicom                                         (c) Alex Sample 2010";
			this.Load += new System.EventHandler(this.MainWindow_Load);
			this.ResumeLayout(false);
		}
		
		void MainWindow_Load(object sender, EventArgs e)
		{
			
		}
		
		/// <summary>
		/// Assigning CCommon.msgTxt to the box leaves the text equal to it, so refresh stays on.
		/// Any other text, such as a user's edit, switches auto-refresh off and turns the text
		/// yellow until a later change runs with AUTO_REFRESH set.
		/// </summary>
		void boxMessage_TextChanged(object sender, EventArgs e)
		{
			if (CCommon.msgTxt != boxMessage.Text) {
				CCommon.AUTO_REFRESH = false;
			}
			
			if (CCommon.AUTO_REFRESH) {
				boxMessage.ForeColor = Color.LightGreen;
			} else {
				boxMessage.ForeColor = Color.Yellow;
			}
		}
		
		void buttonMore_Click(object sender, EventArgs e)
		{
			// The stored position and the cleared END_PROCESS flag tell whoever reopens or follows
			// this window where to place it and that the process should continue.
			CCommon.Form1Pos = this.Location;
			CCommon.END_PROCESS = false;
			CCommon.forceMsg = true;
			Close();
		}
		
		/// <summary>
		/// Advances one phase past lastMsg. The case sets newMsg and lastMsg to the next message,
		/// forces regeneration, and moves the radio flag from the old phase to the new one. For
		/// example, CLIMB leads to cruise, radioButtonCruise true and radioButtonClimb false.
		/// HOLDING_AT_RWY and BACKTRACKING join TAXI_FOR_DEPARTURE in going to takeoff.
		/// </summary>
		void buttonNext_Click(object sender, EventArgs e)
		{
			switch (CCommon.lastMsg.messageType) {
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
					
				case MessageType.TAXI_TO_APRON:
					CCommon.forceMsg = true;
					CCommon.newMsg = CCommon.onBlocks;
					CCommon.lastMsg = CCommon.newMsg;
					CCommon.radioButtonOnBlocks = true;
					CCommon.radioButtonTaxiToApron = false;
					break;
					
				// ON_BLOCKS, THANK_YOU and DISMISS have no successor, so the last message is shown
				// again and forceMsg keeps its current value.
				default:
					CCommon.newMsg = CCommon.lastMsg;
					break;
			}
			
			Module1.ProcMsg();
			
			boxMessage.Text = CCommon.msgTxt;
			this.Text = CCommon.winTitle;
		}
		
		void buttonSend_Click(object sender, EventArgs e)
		{
			// Sending and regenerating happen with refresh off, so the timer cannot replace the
			// text while it is being sent.
			CCommon.AUTO_REFRESH = false; /* turn off refresh of text message */
			// Courtesy messages do not advance the phase, so a later Next continues from the real
			// last phase.
			if (CCommon.newMsg != CCommon.thankYou && CCommon.newMsg != CCommon.dismiss) {
				/* save message to be able to instruct pilot of new status */
				CCommon.lastMsg = CCommon.newMsg;
			}
			CCommon.Form1Pos = this.Location;
			
			// The box text is sent as it stands, including any manual edits.
			ivap.SendMsg(boxMessage.Text);
			
			// Cleared before ProcMsg so the next message is built without forcing.
			CCommon.forceMsg = false;
			Module1.ProcMsg();
			boxMessage.Text = CCommon.msgTxt;
			this.Text = CCommon.winTitle;
			CCommon.AUTO_REFRESH = true; /* turn on refresh again */
		}
		
		void timerRefresh_Tick(object sender, EventArgs e)
		{
			// Only runs while the text has not been edited and no send is in progress; Location is
			// saved every 5 s.
			if (CCommon.AUTO_REFRESH) {
				CCommon.Form1Pos = this.Location;
				CCommon.forceMsg = true;				
				Module1.ProcMsg();				
				boxMessage.Text = CCommon.msgTxt;
				this.Text = CCommon.winTitle;
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only when disposing explicitly, and the finally
			// block makes sure the base form is disposed even if that throws.
			if (disposing) {
				try {
					this.DisposeComponents();
				} finally {
					base.Dispose(true);
				}
			} else {
				base.Dispose(false);
			}
		}
	}
}
