using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EasyUnicom;
using Xunit;

public class EasyUnicomTests
{
	/// <summary>
	/// Every test shares these paths. xUnit runs tests in one class one at a time, so each
	/// constructor can rewrite the files.
	/// </summary>
	static readonly string simulatorFile = Path.Combine(Path.GetTempPath(), "EasyUnicom.Tests.simulator.txt");
	static readonly string flightPlanFile = Path.Combine(Path.GetTempPath(), "EasyUnicom.Tests.flightplan.fpl");

	// A C172 on the ground at Egelsbach, which has no IATA code, about 5 nm SE of Frankfurt.
	const double Latitude = 49.9620;
	const double Longitude = 8.6420;
	const string StartupCall = "EDDF traffic, C172, 5 nm SE EDDF, starting up at EDFE, VFR to EDFZ, 3500ft";

	/// <summary>
	/// Each test starts where Main does: the settings, the airport file and the calls read by
	/// Start, a simulator running and the flight plan filed, before the first call.
	/// </summary>
	public EasyUnicomTests()
	{
		WriteSimulator(Latitude, Longitude, 384, 16212, 1);
		File.WriteAllLines(flightPlanFile, new[] { "[FLIGHTPLAN]", "RULES=V", "ACTYPE=C172", "DEPICAO=EDFE", "LEVEL=3500", "DESTICAO=EDFZ" });
		// The connection reads positions from this file, and deleting the file makes opening it
		// fail.
		Environment.SetEnvironmentVariable("FSUIPC_SIMULATOR", simulatorFile);
		// Statics outlive each test object, so every radioButton flag is cleared and only startup
		// is set.
		foreach (FieldInfo flag in typeof(CCommon).GetFields())
		{
			if (flag.Name.StartsWith("radioButton"))
			{
				flag.SetValue(null, flag.Name == "radioButtonStartup");
			}
		}
		// Earlier tests change this state. Manual updates would stop the flight plan from filling
		// its keys, and a typed runway or apron would show in every call.
		CCommon.lastMsg = CCommon.newMsg = new UniMessage(MessageType.NONE);
		CCommon.forceMsg = CCommon.msgToDest = false;
		CCommon.AUTO_REFRESH = true;
		CCommon.destAirport.update = CCommon.newLevel.update = DataUpdate.BOTH;
		CCommon.rwy.value = CCommon.apron.value = CCommon.dep.value = CCommon.app.value = "";

		Module1.Start();
		CCommon.ivapPath = flightPlanFile;
		// Fail here rather than in each test if the simulator can't be reached.
		Assert.True(Module1.OpenSimulatorConnection());
	}

	static void WriteSimulator(double latitude, double longitude, int altitude, int baro, int units)
	{
		File.WriteAllLines(simulatorFile, new[] {
			"0x3324=" + altitude,
			"0x560=" + (long)(latitude * 10001750d * 65536d * 65536d / 90d),
			"0x568=" + (long)(longitude * 65536d * 65536d * 65536d * 65536d / 360d),
			"0x0C18=" + units,
			"0x330=" + baro });
	}

	static T Open<T>(T window) where T : Form
	{
		window.Show();
		return window;
	}

	static T Find<T>(Form window, string name) where T : Control
	{
		// Searches nested controls too. It throws if no control has that name.
		return (T)window.Controls.Find(name, true)[0];
	}

	static string Call(Form window)
	{
		return Find<RichTextBox>(window, "boxMessage").Text;
	}

	static void Click(Form window, string button)
	{
		Find<Button>(window, button).PerformClick();
	}

	// Runs the message loop for a little longer than the refresh timer's 5 s.
	static void WaitForRefresh()
	{
		DateTime end = DateTime.Now.AddSeconds(5.5);
		while (DateTime.Now < end)
		{
			// The refresh timer only fires while messages are pumped. The sleep stops the loop
			// from spinning.
			Application.DoEvents();
			Thread.Sleep(50);
		}
	}

	#region What the program does
	[Fact]
	public void StartShowsTheStartupCallInTheCompactWindow()
	{
		using (MainWindow window = Open(new MainWindow()))
		{
			Assert.Equal(StartupCall, Call(window));
			Assert.StartsWith("EasyUnicom     STARTUP ", window.Text);
		}
		using (Form1 window = Open(new Form1()))
		{
			Assert.Equal("5000", Find<TextBox>(window, "textBoxTrAlt").Text);
		}
	}

	[Fact]
	public void WithoutTheSimulatorFileThereIsNoConnection()
	{
		File.Delete(simulatorFile);
		Assert.False(Module1.OpenSimulatorConnection());
	}

	[Fact]
	public void NextStepsThroughThePhasesInBothWindows()
	{
		using (MainWindow window = Open(new MainWindow()))
		{
			Click(window, "buttonNext");
			Assert.Equal("EDDF traffic, C172 taxiing", Call(window));
		}
		using (Form1 window = Open(new Form1()))
		{
			Click(window, "buttonNext");
			Assert.Equal("EDDF traffic, C172 taking off", Call(window));
			Assert.True(Find<RadioButton>(window, "radioButtonTakeoff").Checked);
		}
	}

	[Fact]
	public void MoreAndLessSwitchWindowsAndAnyOtherCloseEndsTheProgram()
	{
		MainWindow compact = Open(new MainWindow());
		Click(compact, "buttonMore");
		Assert.True(compact.IsDisposed);
		Assert.False(CCommon.END_PROCESS);

		Form1 full = Open(new Form1());
		Click(full, "buttonLess");
		Assert.True(full.IsDisposed);
		Assert.False(CCommon.END_PROCESS);

		compact = Open(new MainWindow());
		compact.Close();
		Assert.True(CCommon.END_PROCESS);
	}

	[Fact]
	public void EachRadioButtonShowsItsPhasesCallWithTheFieldsTyped()
	{
		// The rows run in order against one window, so each call sees what earlier rows left
		// behind. The climb row clears the runway and apron, so every row that expects them must
		// stay above it.
		string[,] calls = {
			{ "radioButtonTaxiToRwy", "EDDF traffic, C172 taxiing to runway 25" },
			{ "radioButtonHoldingAtRwy", "EDDF traffic, C172 holding short of runway 25" },
			{ "radioButtonBacktracking", "EDDF traffic, C172 backtracking runway 25" },
			{ "radioButtonTakeoff", "EDDF traffic, C172 taking off runway 25, TOBAK departure" },
			{ "radioButtonDeparture", "EDDF traffic, C172, 5 nm SE EDDF, departing via TOBAK, 400ft, climbing to 3500ft" },
			{ "radioButtonDownwind", "EDDF traffic, C172 downwind runway 25" },
			{ "radioButtonBase", "EDDF traffic, C172 base runway 25" },
			{ "radioButtonFinal", "EDDF traffic, C172 final runway 25" },
			{ "radioButtonRwyVacated", "EDDF traffic, C172 vacated runway 25" },
			{ "radioButtonTaxiToApron", "EDDF traffic, C172 taxiing to apron V" },
			{ "radioButtonOnBlocks", "EDDF traffic, C172 on blocks at apron V" },
			{ "radioButtonStartup", "EDDF traffic, C172, 5 nm SE EDDF, starting up at EDFE apron V, VFR to EDFZ, 3500ft" },
			{ "radioButtonThankYou", "thank you" },
			{ "radioButtonDismiss", "disregard" },
			// The climb call clears the runway and the apron.
			{ "radioButtonClimb", "EDDF traffic, C172, 5 nm SE EDDF, 400ft, climbing to 3500ft" },
			{ "radioButtonCruise", "EDDF traffic, C172, 5 nm SE EDDF, cruising at 400ft to EDFZ" },
			{ "radioButtonDescend", "EDDF traffic, C172, 5 nm SE EDDF, 400ft, descending to 3500ft" },
			{ "radioButtonApproach", "EDDF traffic, C172, 5 nm SE EDDF, 400ft, approaching via ROKIL" } };
		using (Form1 window = Open(new Form1()))
		{
			Find<TextBox>(window, "textBoxRwy").Text = "25";
			Find<TextBox>(window, "textBoxApron").Text = "V";
			Find<TextBox>(window, "textBoxDep").Text = "TOBAK";
			Find<TextBox>(window, "textBoxApp").Text = "ROKIL";
			for (int i = 0; i < calls.GetLength(0); i++)
			{
				Find<RadioButton>(window, calls[i, 0]).Checked = true;
				Assert.Equal(calls[i, 1], Call(window));
			}
		}
	}

	[Fact]
	public void DestinationNextLevelAndTransitionAltitudeTypedShowInTheCall()
	{
		WriteSimulator(Latitude, Longitude, 4000, 16212, 1);
		using (Form1 window = Open(new Form1()))
		{
			Find<TextBox>(window, "textBoxDestAirport").Text = "eddm";
			Find<TextBox>(window, "textBoxNewLevel").Text = "45";
			Find<TextBox>(window, "textBoxTrAlt").Text = "3000";
			Find<RadioButton>(window, "radioButtonCruise").Checked = true;
			Assert.Equal("EDDF traffic, C172, 5 nm SE EDDF, cruising at FL40 to EDDM", Call(window));

			// A TA that isn't a number is cleared, and the last good one stays in force.
			Find<TextBox>(window, "textBoxTrAlt").Text = "abc";
			Assert.Equal("", Find<TextBox>(window, "textBoxTrAlt").Text);
			Find<RadioButton>(window, "radioButtonDescend").Checked = true;
			Assert.Equal("EDDF traffic, C172, 5 nm SE EDDF, FL40, descending to FL45", Call(window));
		}
	}

	[Fact]
	public void MsgToDestAddressesTheDestinationAndMeasuresFromIt()
	{
		using (Form1 window = Open(new Form1()))
		{
			Click(window, "buttonMsgToDest");
			Assert.Equal("EDFZ traffic, C172, 19 nm E EDFZ, starting up at EDFE, VFR to EDFZ, 3500ft", Call(window));
		}
	}

	[Fact]
	public void EveryFiveSecondsTheCallFollowsTheSimulator()
	{
		using (MainWindow window = Open(new MainWindow()))
		{
			// These are Frankfurt's own coordinates, so after a refresh the call reads "over
			// EDDF".
			WriteSimulator(50.0333, 8.5706, 364, 16212, 1);
			WaitForRefresh();
			Assert.Equal("EDDF traffic, C172 over EDDF, starting up at EDFE, VFR to EDFZ, 3500ft", Call(window));
		}
	}

	[Fact]
	public void AnEditedCallTurnsYellowAndStays()
	{
		using (MainWindow window = Open(new MainWindow()))
		{
			RichTextBox box = Find<RichTextBox>(window, "boxMessage");
			// Setting Text counts as an edit by hand, and the refresh below must leave it alone.
			box.Text = "EDDF traffic, C172 starting up";
			Assert.Equal(Color.Yellow, box.ForeColor);
			WriteSimulator(50.0333, 8.5706, 364, 16212, 1);
			WaitForRefresh();
			Assert.Equal("EDDF traffic, C172 starting up", box.Text);
			Assert.Equal(Color.Yellow, box.ForeColor);
		}
	}

	[Fact]
	public void SendHandsTheCallToIvapAndTheNextPhaseFollows()
	{
		MainWindow compact = Open(new MainWindow());
		Click(compact, "buttonSend");
		Assert.Equal("EDDF traffic, C172 taxiing", Call(compact));
		Click(compact, "buttonMore");

		// Disregard sent is no phase: the sequence goes on from the taxi call sent before it.
		Form1 full = Open(new Form1());
		Find<RadioButton>(full, "radioButtonDismiss").Checked = true;
		Click(full, "buttonLess");
		compact = Open(new MainWindow());
		Assert.Equal("disregard", Call(compact));
		Click(compact, "buttonSend");
		Assert.Equal("EDDF traffic, C172 taking off", Call(compact));
		Click(compact, "buttonMore");

		full = Open(new Form1());
		Click(full, "buttonSend");
		// Send closes the full window without ending the program, as More and Less do.
		Assert.True(full.IsDisposed);
		Assert.False(CCommon.END_PROCESS);
	}
	#endregion

	#region Rules the calls rest on
	[Fact]
	public void AltitudeIsAFlightLevelOnlyAboveTheTransitionAltitudeAtStandardPressure()
	{
		// 16212 is the pressure that gives a flight level and 16100 is the one that doesn't. 6000
		// is above the default TA of 5000, while 4000 is below it.
		WriteSimulator(Latitude, Longitude, 6000, 16212, 1);
		Module1.ProcMsg();
		Assert.Equal("FL60", CCommon.altitude.value);

		WriteSimulator(Latitude, Longitude, 6000, 16100, 1);
		Module1.ProcMsg();
		Assert.Equal("6000ft", CCommon.altitude.value);

		WriteSimulator(Latitude, Longitude, 4000, 16212, 1);
		Module1.ProcMsg();
		Assert.Equal("4000ft", CCommon.altitude.value);

		// Units 2: the simulator holds metres.
		WriteSimulator(Latitude, Longitude, 2000, 16100, 2);
		Module1.ProcMsg();
		Assert.Equal("6600ft", CCommon.altitude.value);
	}

	[Fact]
	public void NextLevelIsAFlightLevelBelowFourDigitsElseFeet()
	{
		// The plan's 3500 has four digits and stays in feet, while a typed 350 becomes FL350.
		Module1.ProcMsg();
		Assert.Equal("3500ft", CCommon.newLevelFormated.value);

		CCommon.newLevel.update = DataUpdate.MANUAL;
		CCommon.newLevel.value = "350";
		Module1.ProcMsg();
		Assert.Equal("FL350", CCommon.newLevelFormated.value);
	}

	[Fact]
	public void WithinOneMileTheDistanceIsLeftOutAndTheDirectionIsOver()
	{
		// 0.9 nm and 1.2 nm north of Frankfurt.
		WriteSimulator(50.0483, 8.5706, 364, 16212, 1);
		Module1.ProcMsg();
		Assert.Equal("", CCommon.sectorDistance.value);
		Assert.Equal("over", CCommon.sectorHdg.value);

		WriteSimulator(50.0533, 8.5706, 364, 16212, 1);
		Module1.ProcMsg();
		Assert.Equal("1", CCommon.sectorDistance.value);
		Assert.Equal("N", CCommon.sectorHdg.value);
	}

	[Fact]
	public void TheAreaIsTheNearestAirportWithAnIataCode()
	{
		// Egelsbach is nearest but has no IATA code, so the area falls to EDDF.
		Module1.ProcMsg();
		Assert.Equal("EDFE", CCommon.nearestAirport.name);
		Assert.Equal("EDDF", CCommon.sector.value);
		Assert.Equal("Frankfurt", CCommon.sectorName.value);
	}

	[Fact]
	public void TheFlightPlanFillsItsKeysButKeepsADestinationTypedByHand()
	{
		// The full window fills its boxes from the plan, which is no edit by hand.
		Open(new Form1()).Dispose();
		File.WriteAllLines(flightPlanFile, new[] { "[FLIGHTPLAN]", "RULES=I", "ACTYPE=B738", "DEPICAO=EDDF", "LEVEL=350", "DESTICAO=EDDM" });
		Assert.True(Module1.ReadFlightPlanFile());
		Assert.Equal("IFR", CCommon.flightType.value);
		Assert.Equal("B738", CCommon.acType.value);
		Assert.Equal("EDDF", CCommon.orgAirport.value);
		Assert.Equal("350", CCommon.newLevel.value);
		Assert.Equal("EDDM", CCommon.destAirport.value);

		CCommon.destAirport.update = DataUpdate.MANUAL;
		CCommon.destAirport.value = "EDDN";
		Module1.ReadFlightPlanFile();
		Assert.Equal("EDDN", CCommon.destAirport.value);
	}

	[Fact]
	public void ASegmentGoesInOnceWithAllItsValuesOrNotAtAll()
	{
		UniMessage message = new UniMessage(MessageType.THANK_YOU);
		// The runway was emptied in the constructor, so the segment "$2 and $0" is left out whole
		// and $0 shows only once.
		message.setStructure("$0 and $1!, $2 and $0!break");
		message.setDataList(new UniData[] { CCommon.sector, CCommon.acType, CCommon.rwy });
		CCommon.newMsg = message;
		CCommon.forceMsg = true;
		Module1.ProcMsg();
		Assert.Equal("EDDF and C172", CCommon.msgTxt);
	}

	[Fact]
	public void CompDistanceAndCompHdgMeasureFromTheAirport()
	{
		// A degree of latitude is 60 nm; the same point is 0, not NaN.
		Assert.Equal(60d, Module1.CompDistance(50, 8, 51, 8), 0);
		Assert.Equal(0d, Module1.CompDistance(50.0333, 8.5706, 50.0333, 8.5706), 6);

		Assert.Equal("N", Module1.CompHdg(50, 8, 51, 8));
		Assert.Equal("S", Module1.CompHdg(50, 8, 49, 8));
		Assert.Equal("E", Module1.CompHdg(50, 8, 50, 9));
		Assert.Equal("W", Module1.CompHdg(50, 8, 50.1, 7));
		Assert.Equal("NE", Module1.CompHdg(50, 8, 51, 9.5));
		Assert.Equal("SW", Module1.CompHdg(50, 8, 49, 6.5));
	}

	[Fact]
	public void TheAirportFileIsReadWithAPointWhateverTheCulture()
	{
		string file = Path.GetTempFileName();
		File.WriteAllLines(file, new[] { "EDDF,FRA,Frankfurt,50.0333,8.5706,364", "EDFE,,Egelsbach,49.9608,8.6436,384" });
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		// German culture writes decimals with a comma, so this checks that "49.9608" still reads
		// as a point decimal.
		Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Module1.ReadAirportFile(file);
		}
		finally
		{
			// Restore the culture even on failure, since later tests on this thread format numbers
			// too.
			Thread.CurrentThread.CurrentCulture = culture;
		}
		// iMaxAirportList holds the last index, not the count: two lines give 1, and the second
		// line is at index 1.
		Assert.Equal(1, CCommon.iMaxAirportList);
		Airport egelsbach = CCommon.airportList[1];
		Assert.Equal("EDFE", egelsbach.name);
		Assert.Equal("", egelsbach.iata);
		Assert.Equal("Egelsbach", egelsbach.city);
		Assert.Equal(49.9608, egelsbach.latitude);
		Assert.Equal(8.6436, egelsbach.longitude);
		Assert.Equal(384, egelsbach.altitude);
	}
	#endregion
}
