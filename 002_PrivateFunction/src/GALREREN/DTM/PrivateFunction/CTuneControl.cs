/*
 * A WinForms user control that runs three device routines, X.TUNE, PQ.LIN and P.TUNE, over an
 * ICommunication channel and shows their progress in German or English. Each run follows the same
 * path. A start click sets its mode flag and reads a status item. m_Communication_ReadAsyncEvent
 * checks the reply and may write a start group and enable a progress timer. Progress ticks read a
 * step item until it reports "0", then a result timer polls item 090 once for the outcome. The
 * mode flags, bBreakTune, the one-shot read guards and the timers' Enabled states together form
 * the state that the read handler dispatches on.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using IKS.DTM.PrivateFunctions;
using System.Diagnostics;
using System.Threading;

namespace GALREREN.DTM.PrivateFunction
{
	/// <summary>
	/// Implements IExternGUIControl, so a host builds it from function arguments and an
	/// environment, pushes changes in through UpdateDataToExternalControl and collects PQ.LIN
	/// results through UpdateDataFromExternalControl.
	/// </summary>
	public class CTuneControl : System.Windows.Forms.UserControl, IExternGUIControl
	{
    /// <summary>
    /// Holds 0 or 1 and is set only in the constructor: 1 when args[0].IntValue is exactly 32768,
    /// else 0. When it is 1, the PQ.LIN and P.TUNE start buttons are shown.
    /// </summary>
    private ushort   ui16PCO;
    /// <summary>
    /// Set to 7 only when a PQ.LIN outcome reads "0". UpdateDataFromExternalControl copies it into
    /// args[3] once and clears it, and a PQ.LIN start click also clears it.
    /// </summary>
    private ushort   ui16mCharact = 0;
    /// <summary>
    /// Set to 128 only by a successful PQ.LIN. UpdateDataFromExternalControl hands it out once
    /// through args[1] and args[2] and then clears it back to 0; starting a PQ.LIN run clears it.
    /// </summary>
    private ushort   ui16Menucharact = 0;
    /// <summary>
    /// Every text assignment compares this with "deu" at that moment; any other value selects
    /// English. Both SetLanguage and UpdateDataToExternalControl overwrite it.
    /// </summary>
    private string   strLanguage = "deu";
    /// <summary>
    /// Set by any break button. In the active mode, the next progress read with a non-zero step
    /// then swaps the progress timer for the result timer, so the outcome is fetched. Start clicks
    /// and every result-phase read clear it.
    /// </summary>
    private bool     bBreakTune = false;

    /// <summary>
    /// the communication object
    /// </summary>
    private ICommunication m_Communication = null;

    /// <summary>
    /// channel variables
    /// </summary>
    private string[] m_CommItem = null;
    /// <summary>
    /// Both arrays are rebuilt as one-element arrays on every read callback, holding the value and
    /// the item name; only index 0 is ever compared.
    /// </summary>
    private string[] m_Results = null;
    private string[] m_Items = null;
    /// <summary>
    /// Guards the start read of X.TUNE, so that a repeated read result cannot send the start
    /// command twice. button_StartXTUNE_Click resets it.
    /// </summary>
    public bool bReadIndex008okay = false;
    /// <summary>
    /// Shared by all three modes. Each start click clears it, and the first item 090 read in a
    /// result phase sets it, so the outcome is evaluated and the run ended once even if more 090
    /// reads arrive.
    /// </summary>
    public bool bReadIndex090okay = false;
    /// <summary>
    /// One-shot guards for the item 003 start check, one per routine because PQ.LIN and P.TUNE read
    /// the same item. Each is reset only by its own start click.
    /// </summary>
    public bool bReadIndex003okayPQLIN = false;
    public bool bReadIndex003okayPTUNE = false;
    /// <summary>
    /// True while the read, write and error handlers are subscribed. It stops
    /// UpdateDataToExternalControl from subscribing twice and tells the detach path and Dispose
    /// whether to unsubscribe.
    /// </summary>
    public bool bRWAsyncEventAdded = false;
    /// <summary>
    /// A start click sets its own flag and clears the other two. A flag stays set for the whole
    /// run, until an outcome, a refused start or a communication error clears it. While any flag is
    /// set, host updates leave the start buttons' Enabled state alone.
    /// </summary>
    public bool bXTUNEmode = false;
    public bool bPQLINmode = false;
    public bool bPTUNEmode = false;
    private System.Windows.Forms.Button button_StartXTUNE;
    /// <summary>
    /// Progress timers poll their routine's step item and result timers poll item 090, each every
    /// 5000 ms as set in InitializeComponent. The read handler turns the progress timer off before
    /// it turns the matching result timer on.
    /// </summary>
    private System.Windows.Forms.Timer timer_XTUNEProgress;
    private System.Windows.Forms.Timer timer_XTUNEResult;
    private System.Windows.Forms.Label lbl_TUNE;
    /// <summary>
    /// event handler
    /// </summary>
    private UpdateDataEventHandler updateDataEventHandler;  // event which is fired when the value changed
        private System.Windows.Forms.Button button_StartPQLIN;
        private System.Windows.Forms.Label label_PQLIN;
        private System.Windows.Forms.Button button_StartPTUNE;
        private System.Windows.Forms.Label label_PTUNE;
        private System.Windows.Forms.Timer timer_PQLINProgress;
        private System.Windows.Forms.Timer timer_PQLINResult;
        private System.Windows.Forms.Timer timer_PTUNEProgress;
        private System.Windows.Forms.Timer timer_PTUNEResult;

    /// <summary>
    /// Owns the six timers created in InitializeComponent and is disposed first in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Builds the designer layout only. The public constructor chains here before it touches any
    /// control.
    /// </summary>
    protected CTuneControl()
		{
			InitializeComponent();
		}
	/// <summary>
	/// Subscribes to the channel first, when env.Communication is not null, then works out ui16PCO
	/// from args[0] and sets the buttons' visibility and enablement.
	/// </summary>
	public CTuneControl(IFunctionArgument[] args, IAppEnvironment env) : this()
    	{
    		if (null != env.Communication)
    		{
  				UpdateDataToExternalControl(args, env);
    		}

    		// This must come after the UpdateDataToExternalControl call, because that call's
    		// visibility step still saw the default 0. With an empty args array the value stays 0.
    		// For example, 32768 shows PQ.LIN and P.TUNE, and 32769 keeps them hidden.
    		ui16PCO = 0;
    		if(0 < args.Length)
            {
    			if(32768 == args[0].IntValue)
    			{
    				ui16PCO = 1;
    			}
    			else
    			{
    				ui16PCO = 0;
    			}
    		}
    		if (1 == ui16PCO)
    		{
    			button_StartPQLIN.Visible = true;
    			button_StartPTUNE.Visible = true;
    		  }
    	    else
    		{
    			button_StartPQLIN.Visible = false;
    			button_StartPTUNE.Visible = false;
    		}

    		// No start click can have run yet, so all three start buttons end up enabled exactly
    		// when env.Communication is not null.
    		if (false == bXTUNEmode && false == bPQLINmode && false == bPTUNEmode)     	{button_StartXTUNE.Enabled = (null != env.Communication);}
    		if (false == bXTUNEmode && false == bPQLINmode && false == bPTUNEmode)     	{button_StartPQLIN.Enabled = (null != env.Communication);}
    		if (false == bXTUNEmode && false == bPQLINmode && false == bPTUNEmode)     	{button_StartPTUNE.Enabled = (null != env.Communication);}
    }
    #region IExternGUIControl Member
    /// <summary>
    /// The explicit add and remove lock on this instance, so two threads subscribing at once cannot
    /// lose each other's combined delegate.
    /// </summary>
    public event UpdateDataEventHandler updateDataEvent
		{
			add
			{
				lock (this)
				{
					this.updateDataEventHandler += value;
				}

			}
			remove
			{
				lock (this)
				{
					this.updateDataEventHandler -= value;
				}
			}
		}

		/// <summary>
		/// Hands pending PQ.LIN results to the host through args, which needs more than three
		/// entries or nothing happens. Example: after a successful PQ.LIN, ui16Menucharact is 128
		/// and ui16mCharact is 7. args[1] becomes 128, args[2] gains bit 128 and keeps its other
		/// bits, and args[3] becomes 7. Both fields drop to 0, so a second call passes nothing.
		/// </summary>
		public void UpdateDataFromExternalControl(IFunctionArgument[] args, IAppEnvironment env)
		{

        if (3 < args.Length)
            {
    			if(128 == ui16Menucharact)
    			{
    				args[1].IntValue = ui16Menucharact;
    				args[2].IntValue |= 128;
    				ui16Menucharact = 0;
    			}
    			if(7 == ui16mCharact)
    			{
    				args[3].IntValue = ui16mCharact;
    				ui16mCharact = 0;
    			}
    		}
		}

		/// <summary>
		/// Only the warning label is retranslated here. Status labels and break-button texts change
		/// language at their next update, because each assignment checks strLanguage then.
		/// </summary>
		public void SetLanguage(string strLanguage)
		{
			this.strLanguage = strLanguage;
			if("deu" == this.strLanguage)
			{
				label_Warning.Text = "Warnung: Verletzungsgefahr durch unkontrollierten Prozess, bitte Hinweise in der Bedienungsanleitung des Gerätes befolgen ! ";
			}
			else
			{
				label_Warning.Text = "Risk of injury due to uncontrolled process, please respect the instruction of the device manual ! ";
			}
		}

		/// <summary>
		/// Greys the status labels and stops all six timers before Dispose, which unsubscribes from
		/// and drops m_Communication, so no tick runs between the two steps. Returns true.
		/// </summary>
		public bool Close()
		{
			lbl_TUNE.BackColor           = System.Drawing.SystemColors.ActiveBorder;
			label_PQLIN.BackColor        = System.Drawing.SystemColors.ActiveBorder;
			label_PTUNE.BackColor        = System.Drawing.SystemColors.ActiveBorder;
			timer_XTUNEProgress.Enabled = false;
			timer_XTUNEResult.Enabled = false;
			timer_PQLINProgress.Enabled = false;
			timer_PQLINResult.Enabled = false;
			timer_PTUNEProgress.Enabled = false;
			timer_PTUNEResult.Enabled = false;

			Dispose();
			return true;
		}

		/// <summary>
		/// Attaches or detaches the channel according to env.Communication, then refreshes button
		/// visibility and enablement and the warning language. Repeated calls with a channel do
		/// nothing more, because bRWAsyncEventAdded is set. While it is set, a call with a
		/// different non-null channel leaves m_Communication unchanged.
		/// </summary>
		public void UpdateDataToExternalControl(IFunctionArgument[] args, IAppEnvironment env)
		{
			if(null != env.Communication)				// treiber channel exist
			{
				if (false == bRWAsyncEventAdded)
				{
					// invokeControl and m_Communication are set before subscribing, and both are
					// cleared again on detach and in Dispose.
					env.Communication.invokeControl = this;
					m_Communication = env.Communication;
					m_Communication.ReadAsyncEvent += new ReadResultEventHandler(m_Communication_ReadAsyncEvent);
					this.m_Communication.WriteAsyncEvent += new CommunicationResultEventHandler(m_Communication_WriteAsyncEvent);
					this.m_Communication.ErrorAsyncEvent += new CommunicationResultEventHandler(m_Communication_ErrorAsyncEvent);
					bRWAsyncEventAdded = true;
				}
			}
			else                                        // treiber channel does not exist
			{
				// Detaches only if a channel was attached. The new delegates built for the same
				// handler methods remove the earlier ones, because delegate equality compares
				// target and method. The start buttons are disabled because their click handlers
				// call m_Communication directly.
				if (true == bRWAsyncEventAdded)
				{
					m_Communication.ReadAsyncEvent -= new ReadResultEventHandler(m_Communication_ReadAsyncEvent);
					m_Communication.WriteAsyncEvent -= new CommunicationResultEventHandler(m_Communication_WriteAsyncEvent);
					m_Communication.ErrorAsyncEvent -= new CommunicationResultEventHandler(m_Communication_ErrorAsyncEvent);
					m_CommItem = null;
					bRWAsyncEventAdded = false;
					button_StartXTUNE.Enabled = false;
					button_StartPQLIN.Enabled = false;
					button_StartPTUNE.Enabled = false;
					m_Communication.invokeControl = null;
					m_Communication = null;
				}
			}


    		// Visibility follows ui16PCO. On the constructor's call this still sees 0, and the
    		// constructor corrects it afterwards.
    		if (1 == ui16PCO)
    		{
    			button_StartPQLIN.Visible = true;
    			button_StartPTUNE.Visible = true;
    		  }
    	    else
    		{
    			button_StartPQLIN.Visible = false;
    			button_StartPTUNE.Visible = false;
    		}

    		// While a run is active, the read handler owns the Enabled state, so a host refresh
    		// cannot re-enable start buttons in the middle of a run.
    		if (false == bXTUNEmode && false == bPQLINmode && false == bPTUNEmode)     	{ button_StartXTUNE.Enabled = (null != env.Communication); }
    		if (false == bXTUNEmode && false == bPQLINmode && false == bPTUNEmode)     	{ button_StartPQLIN.Enabled = (null != env.Communication); }
    		if (false == bXTUNEmode && false == bPQLINmode && false == bPTUNEmode)     	{ button_StartPTUNE.Enabled = (null != env.Communication); }

			// Each host update takes the language from env and overrides any earlier SetLanguage
			// call.
			strLanguage = env.Language;
			if("deu" == env.Language)
			{
				label_Warning.Text = "Warnung: Verletzungsgefahr durch unkontrollierten Prozess, bitte Hinweise in der Bedienungsanleitung des Gerätes befolgen ! ";
			}
			else
			{
				label_Warning.Text = "Risk of injury due to uncontrolled process, please respect the instruction of the device manual ! ";
			}
		}

		/// <summary>
		/// Always reports false, and assignments are ignored.
		/// </summary>
		public bool Locked
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		/// <summary>
		/// The host receives this control itself to embed in its own layout.
		/// </summary>
		public Control ExternControl
		{
			get
			{
				return this;
			}
		}

		#endregion

		#region Private Methods (FIELD)
		
		/// <summary>
		/// immediately after if the read item has been transferred to the renderer
		/// or also only canceled has been
		/// </summary>
		/// <param name="a_args">additional information</param>
		protected virtual void m_Communication_ErrorAsyncEvent(ICommunicationItemEventArgs a_args)
		{
			// Any communication error stops all polling and ends the active run, so the start
			// buttons become usable again.
			timer_XTUNEProgress.Enabled = false;
			timer_XTUNEResult.Enabled = false;
			timer_PQLINProgress.Enabled = false;
			timer_PQLINResult.Enabled = false;
			timer_PTUNEProgress.Enabled = false;
			timer_PTUNEResult.Enabled = false;
			// The break button is swapped back only for the mode that was running, and this has to
			// happen before the flags below are cleared. Afterwards no mode is active and all
			// three start buttons are enabled.
			if (true == bXTUNEmode)	{ button_brkXTUNE.Visible = false; button_StartXTUNE.Visible = true; }
			if (true == bPQLINmode)	{ button_brkPQLIN.Visible = false; button_StartPQLIN.Visible = true; }
			if (true == bPTUNEmode)	{ button_brkPTUNE.Visible = false; button_StartPTUNE.Visible = true; }
			bXTUNEmode = false;
			bPQLINmode = false;
			bPTUNEmode = false;
			button_StartXTUNE.Enabled = true;
			button_StartPQLIN.Enabled = true;
			button_StartPTUNE.Enabled = true;
		}

		/// <summary>
		/// read results
		/// </summary>
		/// <param name="a_args">additional information</param>
		protected virtual void m_Communication_ReadAsyncEvent(IReadItemEventArgs a_args)
		{
			// Each callback carries one item and its value, and the mode branches below inspect
			// only these two entries.
			m_Results = new string[] {a_args.Value};
			m_Items = new string[] {a_args.Item};
			// Each start group pairs the routine's step item set to "0" with item 009 set to a
			// per-routine value: "2", "9" or "10".
			string[] strXTUNEItems = new string [] {"Cmd167_012_Value", "Cmd167_009_Value"};
			string[] strXTUNEValues = new string [] {"0", "2"};

			string[] strPQLINItems = new string [] {"Cmd167_057_Value", "Cmd167_009_Value"};
			string[] strPQLINValues = new string [] {"0", "9"};

			string[] strPTUNEItems = new string [] {"Cmd167_191_Value", "Cmd167_009_Value"};
			string[] strPTUNEValues = new string [] {"0", "10"};


			// Modes are tested one after another without else. A start click sets only one flag,
			// so one branch normally handles a callback. Inside a mode, the phase comes from the
			// timers: result timer on, then neither timer on (start check), then progress timer
			// on.
			if (true == bXTUNEmode)
			{
				// The result phase is checked first. While timer_XTUNEResult runs, only item 090
				// is evaluated, and only once.
				if (true == timer_XTUNEResult.Enabled)
				{
					// On every read in this phase, including reads of other items that are
					// otherwise ignored, the break button is hidden and bBreakTune is cleared.
					button_brkXTUNE.Visible = false;
					button_StartXTUNE.Visible = true;
					bBreakTune = false;

					if ((m_Items[0]  == "Cmd167_090_Value")  && ( false == bReadIndex090okay))
					{
						bReadIndex090okay = true;

						// Outcome codes 0 to 4 and 99 have fixed texts, and anything else shows
						// "XTUNE ERROR". Every case then ends the run below.
						switch(m_Results[0])
		                {
			                case "0":
								if("deu" == strLanguage)
								{
									lbl_TUNE.Text = "XTUNE Ende: TUNE erfolgreich";
								}
								else
								{
									lbl_TUNE.Text = "XTUNE end: TUNE OKAY";
								}
								break;
			                case "1":
								if("deu" == strLanguage)
								{
									lbl_TUNE.Text = "ERR1: Keine Steuerluft angeschlossen";
								}
								else
								{
									lbl_TUNE.Text = "ERR1:  No compressed air connected";
								}
								break;
			                case "2":
								if("deu" == strLanguage)
								{
									lbl_TUNE.Text = "ERR2: Druckluftausfall während XTUNE";
								}
								else
								{
									lbl_TUNE.Text = "ERR2: Compressed air failed during Autotune";
								}
								break;
		               	    case "3":
								if("deu" == strLanguage)
								{
									lbl_TUNE.Text = "ERR3: Antrieb bzw. Stellsystem-Entlüftungsseite undicht";
								}
								else
								{
									lbl_TUNE.Text = "ERR3: Actuator or control system deaeration side leaking";
								}
								break;
			                case "4":
								if("deu" == strLanguage)
								{
									lbl_TUNE.Text = "ERR4: Stellsystem-Belüftungsseite undicht";
								}
								else
								{
									lbl_TUNE.Text = "ERR4: Control system aeration side leaking";
								}
								break;
			               	case "99":
								if("deu" == strLanguage)
								{
									lbl_TUNE.Text = "XTUNE Abbruch";
								}
								else
								{
									lbl_TUNE.Text = "XTUNE break";
								}
								break;
			               	default:
								   lbl_TUNE.Text = "XTUNE ERROR";
					               break;
		                }

						// Ending the run stops result polling and enables all three start buttons
						// again, so another routine can start.
						timer_XTUNEResult.Enabled = false;
						button_StartXTUNE.Enabled = true;
						bXTUNEmode = false;
						button_StartPQLIN.Enabled = true;
						button_StartPTUNE.Enabled = true;
					}
				}
				else if (false == timer_XTUNEProgress.Enabled)
				{
					// Start-check phase: no timer runs yet, so the reply awaited here is the item
					// 008 read issued by the start click.
					button_brkXTUNE.Visible = false;
					button_StartXTUNE.Visible = true;

					if ((m_Items[0]  == "Cmd167_008_Value")  && ( false == bReadIndex008okay))
					{
						bReadIndex008okay = true;

						// "0" or "1" allows a fresh start: the start group is written and progress
						// polling begins. "2" starts polling without writing. Any other value ends
						// the mode and re-enables every start button, so the user can try again.
						if (("0" == m_Results[0])  || ("1" == m_Results[0]))
						{   // start X.TUNE
							m_Communication.writeAsyncGroup(strXTUNEItems,strXTUNEValues);
							timer_XTUNEProgress.Enabled=true;
							button_StartXTUNE.Enabled = false;
							lbl_TUNE.BackColor = System.Drawing.SystemColors.Window;
							if("deu" == strLanguage)
							{
								lbl_TUNE.Text = "XTUNE Start";
							}
							else
							{
								lbl_TUNE.Text = "XTUNE start";
							}
						}
						else if ("2" == m_Results[0])
						{   // X.TUNE is active
							timer_XTUNEProgress.Enabled=true;
							button_StartXTUNE.Enabled = false;
							lbl_TUNE.BackColor = System.Drawing.SystemColors.Window;
							if("deu" == strLanguage)
							{
								lbl_TUNE.Text = "XTUNE läuft";
							}
							else
							{
								lbl_TUNE.Text = "XTUNE running";
							}
						}
						else
						{
							bXTUNEmode = false;
							button_StartXTUNE.Enabled = true;
							button_StartPQLIN.Enabled = true;
							button_StartPTUNE.Enabled = true;
							lbl_TUNE.BackColor = System.Drawing.SystemColors.Window;
							if("deu" == strLanguage)
							{
								lbl_TUNE.Text = "XTUNE start nicht möglich";
							}
							else
							{
								lbl_TUNE.Text = "XTUNE start not possible";
							}
						}
	                }
				}
				else if (true == timer_XTUNEProgress.Enabled && false == timer_XTUNEResult.Enabled)
				{
					// The break button replaces the start button on each step read. It therefore
					// appears only after the first progress tick, about 5000 ms after the start.
					button_brkXTUNE.Visible = true;
					button_StartXTUNE.Visible = false;
					if("deu" == strLanguage)
					{
						button_brkXTUNE.Text = "Abbruch X.TUNE";
					}
					else
					{
						button_brkXTUNE.Text = "Break X.TUNE";
					}


					// Reads of any other item in this phase change only the break button and do
					// not move the step state.
					if (m_Items[0]  == "Cmd167_012_Value")
					{
						// Progress "0" hands over to result polling on timer_XTUNEResult.
						if (m_Results[0]=="0")
						{ // X.TUNE is ready
							timer_XTUNEProgress.Enabled=false;
							timer_XTUNEResult.Enabled=true;
							button_brkXTUNE.Visible = false;
							if("deu" == strLanguage)
							{
								lbl_TUNE.Text = "XTUNE Ende";
							}
							else
							{
								lbl_TUNE.Text = "XTUNE end";
							}
						}
						else
						{
							// After a break click, the next non-zero step read moves to result
							// polling, so the "99" outcome written by the break can be read. This
							// read's step text is still shown.
							lbl_TUNE.BackColor = System.Drawing.SystemColors.Window;
							if (true == bBreakTune)
							{
								timer_XTUNEProgress.Enabled = false;
								timer_XTUNEResult.Enabled = true;
								bBreakTune = false;
							}
							// Steps 1 to 16 get labels, and some pairs share text: 1 and 16, 6 and
							// 15, 8 and 9, 10 and 11. Other codes show "unknown step".
							switch (m_Results[0])
							{
								case "1":
									if("deu" == strLanguage)
									{
										lbl_TUNE.Text = "POS 100";
									}
									else
									{
										lbl_TUNE.Text = "POS 100";
									}
									break;
								case "2":
									if("deu" == strLanguage)
									{
										lbl_TUNE.Text = "Schliesszeit";
									}
									else
									{
										lbl_TUNE.Text = "TIME CLOSE";
									}
									break;
								case "3":
									if("deu" == strLanguage)
									{
										lbl_TUNE.Text = "Öffnungszeit";
									}
									else
									{
										lbl_TUNE.Text = "TIME OPEN";
									}
									break;
								case "4":
									if("deu" == strLanguage)
									{
										lbl_TUNE.Text = "Positionssensor";
									}
									else
									{
										lbl_TUNE.Text = "POSITION SENSOR";
									}
									break;
								case "5":
									if("deu" == strLanguage)
									{
										lbl_TUNE.Text = "Positionssensor invers";
									}
									else
									{
										lbl_TUNE.Text = "POSITION SENSOR INVERS";
									}
									break;
								case "6":
									if("deu" == strLanguage)
									{
										lbl_TUNE.Text = "POS 0";
									}
									else
									{
										lbl_TUNE.Text = "POS 0";
									}
									break;
								case "7":
									if("deu" == strLanguage)
									{
										lbl_TUNE.Text = "Leckage";
									}
									else
									{
										lbl_TUNE.Text = "LEAKAGE";
									}
									break;
								case "8":
									if("deu" == strLanguage)
									{
										lbl_TUNE.Text = "Positioniersystem Öffnen";
									}
									else
									{
										lbl_TUNE.Text = "POSITIONING SYSTEM OPEN";
									}
									break;
								case "9":
									if("deu" == strLanguage)
									{
										lbl_TUNE.Text = "Positioniersystem Öffnen";
									}
									else
									{
										lbl_TUNE.Text = "POSITIONING SYSTEM OPEN";
									}
									break;
								case "10":
									if("deu" == strLanguage)
									{
										lbl_TUNE.Text = "Positioniersystem Schliessen";
									}
									else
									{
										lbl_TUNE.Text = "POSITIONING SYSTEM CLOSE";
									}
									break;
								case "11":
									if("deu" == strLanguage)
									{
										lbl_TUNE.Text = "Positioniersystem Schliessen";
									}
									else
									{
										lbl_TUNE.Text = "POSITIONING SYSTEM CLOSE";
									}
									break;
								case "12":
									if("deu" == strLanguage)
									{
										lbl_TUNE.Text = "Reibung";
									}
									else
									{
										lbl_TUNE.Text = "FRICTION";
									}
									break;
								case "13":
									if("deu" == strLanguage)
									{
										lbl_TUNE.Text = "Parameter Stellungsregler";
									}
									else
									{
										lbl_TUNE.Text = "PARAMETER X.CONTROLLER";
									}
									break;
								case "14":
									if("deu" == strLanguage)
									{
										lbl_TUNE.Text = "ENDE - Sicherung der Daten";
									}
									else
									{
										lbl_TUNE.Text = "END - SAFE DATA";
									}
									break;
								case "15":
									if("deu" == strLanguage)
									{
										lbl_TUNE.Text = "POS 0";
									}
									else
									{
										lbl_TUNE.Text = "POS 0";
									}
									break;
								case "16":
									if("deu" == strLanguage)
									{
										lbl_TUNE.Text = "POS 100";
									}
									else
									{
										lbl_TUNE.Text = "POS 100";
									}
									break;
								default:
									if("deu" == strLanguage)
									{
										lbl_TUNE.Text = "unbekannter Schritt";
									}
									else
									{
										lbl_TUNE.Text = "unknown step";
									}
									break;
							}
						}
					}
				}


				// m_Results always has exactly one element here, so subscribers of updateDataEvent
				// are called with null sender and args after every read while X.TUNE mode is set.
				if(m_Results.Length == 1)
					updateDataEventHandler(null, null);
			}



			// Same three phases as X.TUNE: item 003 for the start check, item 057 for steps and
			// item 090 for the outcome.
			if (true == bPQLINmode)
			{

				if (true == timer_PQLINResult.Enabled)
				{
					// As with X.TUNE, every read in the result phase hides the break button and
					// clears bBreakTune before the 090 guard is checked.
					button_brkPQLIN.Visible = false;
					button_StartPQLIN.Visible = true;
					bBreakTune = false;

					if ((m_Items[0]  == "Cmd167_090_Value")  && (false == bReadIndex090okay))
					{
						bReadIndex090okay = true;

						switch(m_Results[0])
						{
							case "0":
								if("deu" == strLanguage)
								{
									label_PQLIN.Text = "PQLIN Ende: PQLIN erfolgreich";
								}
								else
								{
									label_PQLIN.Text = "PQLIN end: PQLIN OKAY";
								}
								// Only outcome "0" queues the two values for
								// UpdateDataFromExternalControl. Error and break outcomes queue
								// nothing.
								ui16mCharact = 7;
								ui16Menucharact = 128;
								break;
							case "1":
								if("deu" == strLanguage)
								{
									label_PQLIN.Text = "ERR1: keine Steuerluft angeschlossen oder keine Änderung der Prozessgröße";
								}
								else
								{
									label_PQLIN.Text = "ERR1: no supply pressure or no change of process value";
								}
								break;
							case "2":
								if("deu" == strLanguage)
								{
									label_PQLIN.Text = "ERR2: Aktueller Stützpunkt (Ventilhub) nicht erreicht";
								}
								else
								{
									label_PQLIN.Text = "ERR2: current node of valve stroke not reached";
								}
								break;
							case "99":
								if("deu" == strLanguage)
								{
									label_PQLIN.Text = "PQ.LIN Abbruch";
								}
								else
								{
									label_PQLIN.Text = "PQ.LIN break";
								}
								break;
							default:
								label_PQLIN.Text = "PQLIN ERROR";
								break;
						}

						// Ends the PQ.LIN run the same way X.TUNE ends: result polling stops and
						// every start button is enabled again.
						timer_PQLINResult.Enabled = false;
						bPQLINmode = false;
						button_StartXTUNE.Enabled = true;
						button_StartPQLIN.Enabled = true;
						button_StartPTUNE.Enabled = true;
					}
				}
				else if (false == timer_PQLINProgress.Enabled)
				{
					button_brkPQLIN.Visible = false;
					button_StartPQLIN.Visible = true;

					if ((m_Items[0]  == "Cmd167_003_Value")  && (false == bReadIndex003okayPQLIN))
					{
						bReadIndex003okayPQLIN = true;

						// Item 003 values 2, 3, 6 or 7 allow a start. There is no already-running
						// case here, so any other value ends the mode at once.
						if (("2" == m_Results[0])  || ("3" == m_Results[0]) || ("6" == m_Results[0])  || ("7" == m_Results[0]))
						{   // start PQ.LIN
							m_Communication.writeAsyncGroup(strPQLINItems,strPQLINValues);
							timer_PQLINProgress.Enabled=true;
							button_StartPQLIN.Enabled = false;
							label_PQLIN.BackColor = System.Drawing.SystemColors.Window;
							if("deu" == strLanguage)
							{
								label_PQLIN.Text = "PQ.LIN Start";
							}
							else
							{
								label_PQLIN.Text = "PQ.LIN start";
							}
						}
						else
						{
							bPQLINmode = false;
							button_StartXTUNE.Enabled = true;
							button_StartPQLIN.Enabled = true;
							button_StartPTUNE.Enabled = true;
							label_PQLIN.BackColor = System.Drawing.SystemColors.Window;
							if("deu" == strLanguage)
							{
								label_PQLIN.Text = "PQ.LIN Start nicht möglich";
							}
							else
							{
								label_PQLIN.Text = "PQ.LIN start not possible";
							}
						}
	                }
				}
				else if (true == timer_PQLINProgress.Enabled && false == timer_PQLINResult.Enabled)
				{
					// Break-button texts are set on each progress read, so a language change shows
					// up at the next tick.
					button_brkPQLIN.Visible = true;
					button_StartPQLIN.Visible = false;
					if("deu" == strLanguage)
					{
						button_brkPQLIN.Text = "Abbruch PQ.LIN";
					}
					else
					{
						button_brkPQLIN.Text = "Break PQ.LIN";
					}

					// Step "0" ends progress polling. Steps 1 to 3 have texts, and bBreakTune
					// causes the same early switch to result polling as in X.TUNE.
					if ((m_Items[0]  == "Cmd167_057_Value"))
					{
						if (m_Results[0]=="0")
						{ // PVL is ready
							timer_PQLINProgress.Enabled=false;
							timer_PQLINResult.Enabled=true;
							button_brkPQLIN.Visible = false;
							if("deu" == strLanguage)
							{
								label_PQLIN.Text = "PQ.LIN Ende";
							}
							else
							{
								label_PQLIN.Text = "PQ.LIN end";
							}
						}
						else
						{
							label_PQLIN.BackColor = System.Drawing.SystemColors.Window;
							if (true == bBreakTune)
							{
								timer_PQLINProgress.Enabled = false;
								timer_PQLINResult.Enabled = true;
								bBreakTune = false;
							}

							switch(m_Results[0])
							{
								case "1":
									if("deu" == strLanguage)
									{
										label_PQLIN.Text = "PQ.LIN läuft: Anfahren der Stützstellen";
									}
									else
									{
										label_PQLIN.Text = "PQ.LIN running: Sampling defined nodes";
									}
									break;
								case "2":
									if("deu" == strLanguage)
									{
										label_PQLIN.Text = "Kennlinie berechnen";
									}
									else
									{
										label_PQLIN.Text = "calculate curve";
									}
									break;
								case "3":
									if("deu" == strLanguage)
									{
										label_PQLIN.Text = "PQ.LIN Ende";
									}
									else
									{
										label_PQLIN.Text = "PQ.LIN end";
									}
									break;
								default:
									if("deu" == strLanguage)
									{
										label_PQLIN.Text = "unbekannter Schritt";
									}
									else
									{
										label_PQLIN.Text = "unknown step";
									}
									break;
							}
						}
					}
				}

				if(m_Results.Length == 1)
					updateDataEventHandler(null, null);
			}



			// Same structure again, with item 191 as the step item. Outcomes 0, 1 and 99 have
			// texts, and any other code shows a localized error text.
			if (true == bPTUNEmode)
			{

				if (true == timer_PTUNEResult.Enabled)
				{
					button_brkPTUNE.Visible = false;
					button_StartPTUNE.Visible = true;
					bBreakTune = false;

					// This reads the same 090 guard as the other modes. The P.TUNE start click
					// clears it, so an earlier run's result cannot block this one.
					if ((m_Items[0]  == "Cmd167_090_Value")  && (false == bReadIndex090okay))
					{
						bReadIndex090okay = true;

						switch(m_Results[0])
						{
							case "0":
								if("deu" == strLanguage)
								{
									label_PTUNE.Text = "PTUNE Ende: PTUNE erfolgreich";
								}
								else
								{
									label_PTUNE.Text = "PTUNE end: PTUNE OKAY";
								}
								break;
							case "1":
								if("deu" == strLanguage)
								{
									label_PTUNE.Text = "ERR1: keine Steuerluft angeschlossen oder keine Änderung der Prozessgröße";
								}
								else
								{
									label_PTUNE.Text = "ERR1: no supply pressure or no change of process value";
								}
								break;
							case "99":
								if("deu" == strLanguage)
								{
									label_PTUNE.Text = "PTUNE Abbruch";
								}
								else
								{
									label_PTUNE.Text = "PTUNE break";
								}
								break;
							default:
								if("deu" == strLanguage)
								{
									label_PTUNE.Text = "PTUNE Fehler";
								}
								else
								{
									label_PTUNE.Text = "PTUNE ERROR";
								}
								break;

						}

						timer_PTUNEResult.Enabled = false;
						bPTUNEmode = false;
						button_StartXTUNE.Enabled = true;
						button_StartPQLIN.Enabled = true;
						button_StartPTUNE.Enabled = true;
					}
				}
				else if (false == timer_PTUNEProgress.Enabled)
				{
					button_brkPTUNE.Visible = false;
					button_StartPTUNE.Visible = true;
					if ((m_Items[0]  == "Cmd167_003_Value")  && (false == bReadIndex003okayPTUNE))
					{
						bReadIndex003okayPTUNE = true;

						// Values 4, 5, 6 or 7 allow a start. 6 and 7 are also accepted by the
						// PQ.LIN check, so either routine can start from those states.
						if (("4" == m_Results[0])  || ("5" == m_Results[0]) || ("6" == m_Results[0])  || ("7" == m_Results[0]))
						{   // start P.TUNE
							m_Communication.writeAsyncGroup(strPTUNEItems,strPTUNEValues);
							timer_PTUNEProgress.Enabled=true;
							button_StartPTUNE.Enabled = false;
							label_PTUNE.BackColor = System.Drawing.SystemColors.Window;
							if("deu" == strLanguage)
							{
								label_PTUNE.Text = "PTUNE Start";
							}
							else
							{
								label_PTUNE.Text = "PTUNE start";
							}
						}
						else
						{
							bPTUNEmode = false;
							button_StartXTUNE.Enabled = true;
							button_StartPQLIN.Enabled = true;
							button_StartPTUNE.Enabled = true;
							label_PTUNE.BackColor = System.Drawing.SystemColors.Window;
							if("deu" == strLanguage)
							{
								label_PTUNE.Text = "PTUNE Start nicht möglich";
							}
							else
							{
								label_PTUNE.Text = "PTUNE start not possible";
							}
						}
	                }
				}
				else if (true == timer_PTUNEProgress.Enabled && false == timer_PTUNEResult.Enabled)
				{
					button_brkPTUNE.Visible = true;
					button_StartPTUNE.Visible = false;
					if("deu" == strLanguage)
					{
						button_brkPTUNE.Text = "Abbruch P.TUNE";
					}
					else
					{
						button_brkPTUNE.Text = "Break P.TUNE";
					}

					// Step "0" ends progress polling, steps 1 to 6 have texts, and other codes
					// show "unknown step".
					if ((m_Items[0]  == "Cmd167_191_Value"))
					{
						if (m_Results[0]=="0")
						{ // PTUNE is ready
							timer_PTUNEProgress.Enabled=false;
							timer_PTUNEResult.Enabled=true;
							button_brkPTUNE.Visible = false;
							if("deu" == strLanguage)
							{
								label_PTUNE.Text = "PTUNE Ende";
							}
							else
							{
								label_PTUNE.Text = "PTUNE end";
							}
						}
						else
						{
							label_PTUNE.BackColor = System.Drawing.SystemColors.Window;
							// A pending break moves P.TUNE to result polling on this read, as in
							// the other two modes.
							if (true == bBreakTune)
							{
								timer_PTUNEProgress.Enabled = false;
								timer_PTUNEResult.Enabled = true;
								bBreakTune = false;
							}
		                    switch(m_Results[0])
		                    {
			                    case "1":
									if("deu" == strLanguage)
									{
										label_PTUNE.Text = "ProzessIdentifikation (1)";
									}
									else
									{
										label_PTUNE.Text = "Process Identification (1)";
									}
									break;
			                    case "2":
									if("deu" == strLanguage)
									{
										label_PTUNE.Text = "ProzessIdentifikation (2)";
									}
									else
									{
										label_PTUNE.Text = "Process Identification (2)";
									}
									break;
			                    case "3":
									if("deu" == strLanguage)
									{
										label_PTUNE.Text = "ProzessIdentifikation (3)";
									}
									else
									{
										label_PTUNE.Text = "Process Identification (3)";
									}
									break;
			                    case "4":
									if("deu" == strLanguage)
									{
										label_PTUNE.Text = "ProzessIdentifikation (4)";
									}
									else
									{
										label_PTUNE.Text = "Process Identification (4)";
									}
									break;
			                    case "5":
									if("deu" == strLanguage)
									{
										label_PTUNE.Text = "Ermittlung der Struktur/ Parameter";
									}
									else
									{
										label_PTUNE.Text = "determination of PID structure / parameter";
									}
									break;
			                    case "6":
									if("deu" == strLanguage)
									{
										label_PTUNE.Text = "PTUNE Ende";
									}
									else
									{
										label_PTUNE.Text = "PTUNE end";
									}
									break;
			               	    default:
									if("deu" == strLanguage)
									{
										label_PTUNE.Text = "unbekannter Schritt";
									}
									else
									{
										label_PTUNE.Text = "unknown step";
									}
					               break;
		                    }
						}
	                }
				}


				// Subscribers are notified after every read while P.TUNE mode is set, as in the
				// other two modes.
				if(m_Results.Length == 1)
					updateDataEventHandler(null, null);
			}

		}
		#endregion // Private Methods (FIELD)

		/// <summary>
		/// immediately after if the read item has been transferred to the renderer
		/// or also only canceled has been
		/// </summary>
		/// <param name="a_args">additional information</param>
		protected virtual void m_Communication_WriteAsyncEvent(ICommunicationItemEventArgs a_args)
		{
		}

		/// <summary>
		/// Releases the designer container, unsubscribes from the channel if attached, then
		/// disposes each timer explicitly before the base class.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}

            	// Unsubscribing keeps the channel from calling the read, write or error handler on
            	// a disposed control.
            	if (true == bRWAsyncEventAdded)
    			{
    				m_Communication.ReadAsyncEvent -= new ReadResultEventHandler(m_Communication_ReadAsyncEvent);
					m_Communication.WriteAsyncEvent -= new CommunicationResultEventHandler(m_Communication_WriteAsyncEvent);
					m_Communication.ErrorAsyncEvent -= new CommunicationResultEventHandler(m_Communication_ErrorAsyncEvent);
					m_CommItem = null;
					m_Communication.invokeControl = null;
					m_Communication = null;
					bRWAsyncEventAdded = false;
				}

            	// The timers belong to components as well, so these calls dispose timers that the
            	// container has already disposed.
            	timer_XTUNEProgress.Dispose();
            	timer_XTUNEResult.Dispose();
            	timer_PQLINProgress.Dispose();
            	timer_PQLINResult.Dispose();
            	timer_PTUNEProgress.Dispose();
            	timer_PTUNEResult.Dispose();

			}
			base.Dispose( disposing );
		}
    /// <summary>
    /// Shows the safety warning. Its text is replaced in German or English by SetLanguage and
    /// UpdateDataToExternalControl.
    /// </summary>
    private System.Windows.Forms.Label label_Warning;
    /// <summary>
    /// Each break button sits at its start button's location and replaces it only during progress
    /// polling.
    /// </summary>
    private System.Windows.Forms.Button button_brkXTUNE;
    private System.Windows.Forms.Button button_brkPQLIN;
    private System.Windows.Forms.Button button_brkPTUNE;

		#region Component Designer generated code
		/// <summary>
		/// Designer layout. Each break button shares its start button's location, (96,96), (96,192)
		/// and (96,288), and the handlers swap their Visible flags. All six timers use 5000 ms and
		/// begin disabled. The PQ.LIN, P.TUNE and break buttons start hidden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.button_StartXTUNE = new System.Windows.Forms.Button();
            this.timer_XTUNEProgress = new System.Windows.Forms.Timer(this.components);
            this.timer_XTUNEResult = new System.Windows.Forms.Timer(this.components);
            this.lbl_TUNE = new System.Windows.Forms.Label();
            this.button_StartPQLIN = new System.Windows.Forms.Button();
            this.label_PQLIN = new System.Windows.Forms.Label();
            this.button_StartPTUNE = new System.Windows.Forms.Button();
            this.label_PTUNE = new System.Windows.Forms.Label();
            this.timer_PQLINProgress = new System.Windows.Forms.Timer(this.components);
            this.timer_PQLINResult = new System.Windows.Forms.Timer(this.components);
            this.timer_PTUNEProgress = new System.Windows.Forms.Timer(this.components);
            this.timer_PTUNEResult = new System.Windows.Forms.Timer(this.components);
            this.label_Warning = new System.Windows.Forms.Label();
            this.button_brkXTUNE = new System.Windows.Forms.Button();
            this.button_brkPQLIN = new System.Windows.Forms.Button();
            this.button_brkPTUNE = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button_StartXTUNE
            // 
            this.button_StartXTUNE.Location = new System.Drawing.Point(96, 96);
            this.button_StartXTUNE.Name = "button_StartXTUNE";
            this.button_StartXTUNE.Size = new System.Drawing.Size(112, 32);
            this.button_StartXTUNE.TabIndex = 6;
            this.button_StartXTUNE.Text = "Start X.TUNE";
            this.button_StartXTUNE.Click += new System.EventHandler(this.button_StartXTUNE_Click);
            // 
            // timer_XTUNEProgress
            // 
            this.timer_XTUNEProgress.Interval = 5000;
            this.timer_XTUNEProgress.Tick += new System.EventHandler(this.timer_XTUNEProgress_Tick);
            // 
            // timer_XTUNEResult
            // 
            this.timer_XTUNEResult.Interval = 5000;
            this.timer_XTUNEResult.Tick += new System.EventHandler(this.timer_XTUNEResult_Tick);
            // 
            // lbl_TUNE
            // 
            this.lbl_TUNE.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.lbl_TUNE.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_TUNE.Location = new System.Drawing.Point(272, 96);
            this.lbl_TUNE.Name = "lbl_TUNE";
            this.lbl_TUNE.Size = new System.Drawing.Size(200, 40);
            this.lbl_TUNE.TabIndex = 8;
            this.lbl_TUNE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button_StartPQLIN
            // 
            this.button_StartPQLIN.Location = new System.Drawing.Point(96, 192);
            this.button_StartPQLIN.Name = "button_StartPQLIN";
            this.button_StartPQLIN.Size = new System.Drawing.Size(112, 32);
            this.button_StartPQLIN.TabIndex = 6;
            this.button_StartPQLIN.Text = "Start PQ.LIN";
            this.button_StartPQLIN.Visible = false;
            this.button_StartPQLIN.Click += new System.EventHandler(this.button_StartPQLIN_Click);
            // 
            // label_PQLIN
            // 
            this.label_PQLIN.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.label_PQLIN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_PQLIN.Location = new System.Drawing.Point(272, 192);
            this.label_PQLIN.Name = "label_PQLIN";
            this.label_PQLIN.Size = new System.Drawing.Size(200, 40);
            this.label_PQLIN.TabIndex = 8;
            this.label_PQLIN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button_StartPTUNE
            // 
            this.button_StartPTUNE.Location = new System.Drawing.Point(96, 288);
            this.button_StartPTUNE.Name = "button_StartPTUNE";
            this.button_StartPTUNE.Size = new System.Drawing.Size(112, 32);
            this.button_StartPTUNE.TabIndex = 6;
            this.button_StartPTUNE.Text = "Start P.TUNE";
            this.button_StartPTUNE.Visible = false;
            this.button_StartPTUNE.Click += new System.EventHandler(this.button_StartPTUNE_Click);
            // 
            // label_PTUNE
            // 
            this.label_PTUNE.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.label_PTUNE.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_PTUNE.Location = new System.Drawing.Point(272, 288);
            this.label_PTUNE.Name = "label_PTUNE";
            this.label_PTUNE.Size = new System.Drawing.Size(200, 40);
            this.label_PTUNE.TabIndex = 8;
            this.label_PTUNE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // timer_PQLINProgress
            // 
            this.timer_PQLINProgress.Interval = 5000;
            this.timer_PQLINProgress.Tick += new System.EventHandler(this.timer_PQLINProgress_Tick);
            // 
            // timer_PQLINResult
            // 
            this.timer_PQLINResult.Interval = 5000;
            this.timer_PQLINResult.Tick += new System.EventHandler(this.timer_PQLINResult_Tick);
            // 
            // timer_PTUNEProgress
            // 
            this.timer_PTUNEProgress.Interval = 5000;
            this.timer_PTUNEProgress.Tick += new System.EventHandler(this.timer_PTUNEProgress_Tick);
            // 
            // timer_PTUNEResult
            // 
            this.timer_PTUNEResult.Interval = 5000;
            this.timer_PTUNEResult.Tick += new System.EventHandler(this.timer_PTUNEResult_Tick);
            // 
            // label_Warning
            // 
            this.label_Warning.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.label_Warning.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Warning.ForeColor = System.Drawing.Color.Red;
            this.label_Warning.Location = new System.Drawing.Point(96, 16);
            this.label_Warning.Name = "label_Warning";
            this.label_Warning.Size = new System.Drawing.Size(504, 48);
            this.label_Warning.TabIndex = 8;
            this.label_Warning.Text = "Warnung: Verletzungsgefahr durch unkontrollierten Prozess, bitte Hinweise in der B" +
    "edienungsanleitung des Gerätes befolgen ! ";
            this.label_Warning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button_brkXTUNE
            // 
            this.button_brkXTUNE.Location = new System.Drawing.Point(96, 96);
            this.button_brkXTUNE.Name = "button_brkXTUNE";
            this.button_brkXTUNE.Size = new System.Drawing.Size(112, 32);
            this.button_brkXTUNE.TabIndex = 9;
            this.button_brkXTUNE.Text = "Abbruch X.TUNE";
            this.button_brkXTUNE.Visible = false;
            this.button_brkXTUNE.Click += new System.EventHandler(this.button_brkXTUNE_Click);
            // 
            // button_brkPQLIN
            // 
            this.button_brkPQLIN.Location = new System.Drawing.Point(96, 192);
            this.button_brkPQLIN.Name = "button_brkPQLIN";
            this.button_brkPQLIN.Size = new System.Drawing.Size(112, 32);
            this.button_brkPQLIN.TabIndex = 9;
            this.button_brkPQLIN.Text = "Abbruch PQ.LIN";
            this.button_brkPQLIN.Visible = false;
            this.button_brkPQLIN.Click += new System.EventHandler(this.button_brkPQLIN_Click);
            // 
            // button_brkPTUNE
            // 
            this.button_brkPTUNE.Location = new System.Drawing.Point(96, 288);
            this.button_brkPTUNE.Name = "button_brkPTUNE";
            this.button_brkPTUNE.Size = new System.Drawing.Size(112, 32);
            this.button_brkPTUNE.TabIndex = 9;
            this.button_brkPTUNE.Text = "Abbruch P.TUNE";
            this.button_brkPTUNE.Visible = false;
            this.button_brkPTUNE.Click += new System.EventHandler(this.button_brkPTUNE_Click);
            // 
            // CTuneControl
            // 
            this.Controls.Add(this.button_brkXTUNE);
            this.Controls.Add(this.lbl_TUNE);
            this.Controls.Add(this.button_StartXTUNE);
            this.Controls.Add(this.button_StartPQLIN);
            this.Controls.Add(this.label_PQLIN);
            this.Controls.Add(this.button_StartPTUNE);
            this.Controls.Add(this.label_PTUNE);
            this.Controls.Add(this.label_Warning);
            this.Controls.Add(this.button_brkPQLIN);
            this.Controls.Add(this.button_brkPTUNE);
            this.Name = "CTuneControl";
            this.Size = new System.Drawing.Size(616, 464);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Begins the X.TUNE start check. It sets this mode alone, re-arms the guards for items 008
		/// and 090, and reads item 008, whose reply is handled in m_Communication_ReadAsyncEvent.
		/// This button stays enabled until that reply arrives, and the other two are disabled now.
		/// </summary>
		private void button_StartXTUNE_Click(object sender, System.EventArgs e)
		{
			bBreakTune = false;
			bXTUNEmode = true;
			bPQLINmode = false;
			bPTUNEmode = false;
			bReadIndex008okay = false;
			bReadIndex090okay = false;
			lbl_TUNE.BackColor = System.Drawing.SystemColors.Window;
			if("deu" == strLanguage)
			{
				lbl_TUNE.Text = "es wird geprüft, ob X.TUNE Start möglich ist";
			}
			else
			{
				lbl_TUNE.Text = "checking if X.TUNE start possible";
			}

			m_Communication.readAsync("Cmd167_008_Value");
			button_StartPQLIN.Enabled = false;
			button_StartPTUNE.Enabled = false;
			button_brkXTUNE.Enabled = true;
		}

		/// <summary>
		/// Also drops any PQ.LIN result the host has not collected yet, then reads item 003 for the
		/// start check.
		/// </summary>
		private void button_StartPQLIN_Click(object sender, System.EventArgs e)
		{
			bBreakTune = false;
			bXTUNEmode = false;
			bPQLINmode = true;
			bPTUNEmode = false;
			bReadIndex003okayPQLIN = false;
			bReadIndex090okay = false;
			ui16mCharact = 0;
			ui16Menucharact = 0;
			label_PQLIN.BackColor = System.Drawing.SystemColors.Window;
			if("deu" == strLanguage)
			{
				label_PQLIN.Text = "es wird geprüft, ob PQ.LIN Start möglich ist";
			}
			else
			{
				label_PQLIN.Text = "checking if PQ.LIN start possible";
			}
			m_Communication.readAsync("Cmd167_003_Value");
			button_StartXTUNE.Enabled = false;
			button_StartPTUNE.Enabled = false;
			button_brkPQLIN.Enabled = true;
		}

		/// <summary>
		/// Reads the same item 003 as PQ.LIN. The mode flag and bReadIndex003okayPTUNE decide which
		/// branch evaluates the reply.
		/// </summary>
		private void button_StartPTUNE_Click(object sender, System.EventArgs e)
		{
			bBreakTune = false;
			bXTUNEmode = false;
			bPQLINmode = false;
			bPTUNEmode = true;
			bReadIndex003okayPTUNE = false;
			bReadIndex090okay = false;

			label_PTUNE.BackColor = System.Drawing.SystemColors.Window;
			if("deu" == strLanguage)
			{
				label_PTUNE.Text = "es wird geprüft, ob PTUNE Start möglich ist";
			}
			else
			{
				label_PTUNE.Text = "checking if PTUNE start possible";
			}
			m_Communication.readAsync("Cmd167_003_Value");
			button_StartXTUNE.Enabled = false;
			button_StartPQLIN.Enabled = false;
			button_brkPTUNE.Enabled = true;
		}

		/// <summary>
		/// Writes "99" to outcome item 090 and "14" to step item 012 as one group. "14" is the step
		/// labelled as the end in the progress table. The button is disabled so the group is sent
		/// once, and the start click enables it again.
		/// </summary>
		private void button_brkXTUNE_Click(object sender, System.EventArgs e)
		{
			bBreakTune = true;
			string[] strItems = new string [] {"Cmd167_090_Value", "Cmd167_012_Value"};
			string[] strValues = new string [] {"99", "14"};
			button_brkXTUNE.Enabled = false;
			m_Communication.writeAsyncGroup(strItems,strValues);
		}

		/// <summary>
		/// Writes "99" to item 090 and "3", the step labelled PQ.LIN end, to item 057. bBreakTune
		/// then moves the next progress read to result polling.
		/// </summary>
		private void button_brkPQLIN_Click(object sender, System.EventArgs e)
		{
			bBreakTune = true;
			string[] strItems = new string [] {"Cmd167_090_Value", "Cmd167_057_Value"};
			string[] strValues = new string [] {"99", "3"};
			button_brkPQLIN.Enabled = false;
			m_Communication.writeAsyncGroup(strItems,strValues);
		}

		/// <summary>
		/// Writes "99" to item 090 and "6", the step labelled PTUNE end, to item 191. bBreakTune
		/// then moves the next progress read to result polling.
		/// </summary>
		private void button_brkPTUNE_Click(object sender, System.EventArgs e)
		{
			bBreakTune = true;
			string[] strItems = new string [] {"Cmd167_090_Value", "Cmd167_191_Value"};
			string[] strValues = new string [] {"99", "6"};
			button_brkPTUNE.Enabled = false;
			m_Communication.writeAsyncGroup(strItems,strValues);
		}

		/// <summary>
		/// Each tick issues one asynchronous read of the X.TUNE step item, and the reply is handled
		/// in the progress phase of the read handler.
		/// </summary>
		private void timer_XTUNEProgress_Tick(object sender, System.EventArgs e)
		{
      		m_Communication.readAsync("Cmd167_012_Value");
		}

		/// <summary>
		/// timer_XTUNEResult, timer_PQLINResult and timer_PTUNEResult all poll the same result
		/// item 090. Which handler branch evaluates it depends on the active mode flag.
		/// </summary>
		private void timer_XTUNEResult_Tick(object sender, System.EventArgs e)
		{
			m_Communication.readAsync("Cmd167_090_Value");
		}


		/// <summary>
		/// Each tick reads PQ.LIN step item 057, and the reply is handled only while the PQ.LIN
		/// progress timer is enabled.
		/// </summary>
		private void timer_PQLINProgress_Tick(object sender, System.EventArgs e)
		{
			m_Communication.readAsync("Cmd167_057_Value");

		}

		/// <summary>
		/// Reads item 090. The PQ.LIN result branch evaluates the first reply and stops this timer.
		/// </summary>
		private void timer_PQLINResult_Tick(object sender, System.EventArgs e)
		{
			m_Communication.readAsync("Cmd167_090_Value");
		}


   		/// <summary>
   		/// Each tick reads P.TUNE step item 191, and step "0" in the reply moves polling to
   		/// timer_PTUNEResult.
   		/// </summary>
   		private void timer_PTUNEProgress_Tick(object sender, System.EventArgs e)
		{
			m_Communication.readAsync("Cmd167_191_Value");
		}

		/// <summary>
		/// Reads item 090. The P.TUNE result branch evaluates the first reply and stops this timer.
		/// </summary>
		private void timer_PTUNEResult_Tick(object sender, System.EventArgs e)
		{
			m_Communication.readAsync("Cmd167_090_Value");
		}
	}
}
