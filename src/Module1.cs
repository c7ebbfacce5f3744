/*
 * Runs a unicom message helper for a flight simulator. Main loads settings, the airport list and
 * IVAP's window handles, opens the FSUIPC link, then switches between two forms until
 * CCommon.END_PROCESS is set. ProcMsg needs Start and an open link first; each call reads the
 * simulator values, rereads the flight plan, and finds the nearest airport and the sector airport.
 * It then moves the message type on and fills that message's structure into CCommon.msgTxt. All
 * shared state is held in CCommon statics.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FSUIPC;

internal sealed class Module1
{
	/// <summary>
	/// Pi over 180, used by CompDistance and CompHdg.
	/// </summary>
	private const double DegreesToRadians = 0.017453292519943295;

	/// <summary>
	/// Nautical miles per radian of arc, so one degree of arc gives 3441.035 × 0.0174533 ≈ 60.06
	/// nm.
	/// </summary>
	private const double EarthRadiusNm = 3441.035;

	/// <summary>
	/// Start passes the addresses of two locals, which the native call fills with IVAP's window
	/// handles for the given process id.
	/// </summary>
	[DllImport("FindWindow.dll")]
	public unsafe static extern void FindWindowFromProcess(int processId, IntPtr* resHwnd, IntPtr* editHwnd);

	[DllImport("WinSelectDll.dll")]
	public unsafe static extern void SelectHWND(HWND__** hWnd);

	[STAThread]
	internal static void Main()
	{
		// Start runs before the connection test, so a missing airports.csv throws from
		// File.ReadAllLines before any message box appears.
		Start();
		// If Open fails, the program shows the error and ends without opening a window.
		if (!OpenSimulatorConnection())
		{
			MessageBox.Show("Error : no FSUIPC connection, the simulator is not running", "EasyUnicom", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
		}
		// The compact window opens first. More, "Less ..." and Send close a window with
		// END_PROCESS cleared, and the other one opens; a window closed any other way ends the
		// program.
		do
		{
			Application.Run(new EasyUnicom.MainWindow());
			if (!CCommon.END_PROCESS)
			{
				Application.Run(new EasyUnicom.Form1());
			}
		}
		while (!CCommon.END_PROCESS);
	}

	/// <summary>
	/// What the first call needs before a window opens: the settings, the airport file beside the
	/// exe, each call's structure and IVAP's window, whose handles stay zero while IVAP isn't
	/// running.
	/// </summary>
	internal unsafe static void Start()
	{
		CCommon.ivapPath = ConfigurationManager.AppSettings["ivapPath"];
		// A missing key converts to 0, while a non-numeric value throws. The value is compared
		// against the raw aircraft altitude in ProcMsg.
		CCommon.transitionAltitude = Convert.ToInt16(ConfigurationManager.AppSettings["transitionAltitude"]);
		CCommon.trAlt.value = Convert.ToString(CCommon.transitionAltitude);
		ReadAirportFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "airports.csv"));
		CCommon.SetMessages();
		// Only the first process named ivap is used. With none running, the id and both handles
		// keep their defaults.
		Process[] ivapProcesses = Process.GetProcessesByName("ivap");
		if (ivapProcesses.Length > 0)
		{
			IntPtr hWnd;
			IntPtr editHwnd;
			FindWindowFromProcess(ivapProcesses[0].Id, &hWnd, &editHwnd);
			CCommon.ivapProcessId = (short)ivapProcesses[0].Id;
			CCommon.IvapHWnd = hWnd;
			CCommon.editHWnd = editHwnd;
		}
	}

	internal static bool OpenSimulatorConnection()
	{
		try
		{
			FSUIPCConnection.Open();
		}
		catch (Exception)
		{
			// Close runs after a failed Open so that the connection is left fully closed before
			// false is returned.
			FSUIPCConnection.Close();
			return false;
		}
		return true;
	}

	internal static void ProcMsg()
	{
		try
		{
			// If fetching fails, the method returns before any CCommon value changes, so msgTxt
			// and AUTO_REFRESH keep what the last good call set.
			FSUIPCConnection.Process();
		}
		catch (Exception)
		{
			MessageBox.Show("Error : FSUIPC connection interrupted", "EasyUnicom", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			FSUIPCConnection.Close();
			return;
		}

		// Scales the raw simulator position into decimal degrees, the same unit ReadAirportFile
		// stores, so CompDistance can compare the two directly.
		double latitude = CCommon.latitudeFs.Value * 90d / 4.2957189152768e+16;
		double longitude = CCommon.longitudeFs.Value * 360d / 1.8446744073709552e+19;
		double flightLevel;
		// When units is 2 the altitude is multiplied by 3.28, a metres-to-feet factor; for
		// example, 3000 → 98.4 → FL98 after rounding.
		if (CCommon.units.Value == 2)
		{
			flightLevel = CCommon.aircraftAltitude.Value * 3.28 / 100d;
		}
		else
		{
			flightLevel = CCommon.aircraftAltitude.Value / 100d;
		}

		// The raw heading becomes degrees, and negative results are wrapped, so −90 becomes 270. A
		// value rounding to 360 stays 360.
		double heading = Math.Round(CCommon.aircraftHdg.Value * 360d / 65536d / 65536d);
		if (heading < 0d)
		{
			heading = 360d + heading;
		}
		CCommon.acHdg.value = Convert.ToString(heading);

		ReadFlightPlanFile();

		// The large starting distances make the first airport checked always win. The area search
		// takes the nearest airport with an IATA code or, when msgToDest is set, the last airport
		// whose name equals destAirport. With no match, areaIndex stays −1.
		double nearestDistance = 9999999d;
		string nearestName = "";
		string areaName = "";
		double areaDistance = 9999999d;
		int nearestIndex = 0;
		int areaIndex = -1;
		for (int i = 0; i <= CCommon.iMaxAirportList; i++)
		{
			double distance = CompDistance(CCommon.airportList[i].latitude, CCommon.airportList[i].longitude, latitude, longitude);
			if (distance < nearestDistance)
			{
				nearestDistance = distance;
				nearestName = CCommon.airportList[i].name;
				nearestIndex = i;
			}
			if (!CCommon.msgToDest)
			{
				if (distance < areaDistance && CCommon.airportList[i].iata != "")
				{
					areaDistance = distance;
					areaName = CCommon.airportList[i].name;
					areaIndex = i;
				}
			}
			else if (CCommon.airportList[i].name == CCommon.destAirport.value)
			{
				areaDistance = distance;
				areaName = CCommon.airportList[i].name;
				areaIndex = i;
			}
		}

		CCommon.nearestAirport.name = nearestName;
		// nearestIndex starts at 0, so this reads airportList[0] even when the list is empty.
		CCommon.nearestAirport.latitude = CCommon.airportList[nearestIndex].latitude;
		CCommon.nearestAirport.longitude = CCommon.airportList[nearestIndex].longitude;
		CCommon.area.name = areaName;
		if (areaIndex != -1)
		{
			CCommon.area.latitude = CCommon.airportList[areaIndex].latitude;
			CCommon.area.longitude = CCommon.airportList[areaIndex].longitude;
			CCommon.area.city = CCommon.airportList[areaIndex].city;
			CCommon.dToArea = areaDistance;
			CCommon.hdgToArea = CompHdg(CCommon.airportList[areaIndex].latitude, CCommon.airportList[areaIndex].longitude, latitude, longitude);
		}
		else
		{
			CCommon.hdgToArea = "";
			CCommon.area.city = "";
			CCommon.dToArea = 0d;
		}

		CCommon.sector.value = CCommon.area.name;
		CCommon.sectorName.value = CCommon.area.city;
		// Within 1 nm of the area airport, no distance is shown and the direction reads "over".
		if (CCommon.dToArea > 1d)
		{
			CCommon.sectorDistance.value = Convert.ToString(Math.Round(CCommon.dToArea));
			CCommon.sectorHdg.value = CCommon.hdgToArea;
		}
		else
		{
			CCommon.sectorDistance.value = "";
			CCommon.sectorHdg.value = "over";
		}

		// Runway and apron are cleared once a climb message is current.
		if (CCommon.newMsg.messageType == MessageType.CLIMB)
		{
			CCommon.rwy.value = "";
			CCommon.apron.value = "";
		}

		// The level is shown as FL only above the transition altitude (the last good value of the
		// TA box) and while the baro value lies within 16208..16214.
		if (CCommon.aircraftAltitude.Value > CCommon.transitionAltitude && CCommon.baroSetting.Value > 16207 && CCommon.baroSetting.Value < 16215)
		{
			CCommon.altitude.value = "FL" + Convert.ToString(Math.Round(flightLevel));
		}
		else
		{
			CCommon.altitude.value = Convert.ToString(Math.Round(flightLevel) * 100d) + "ft";
		}

		// Values shorter than four characters are read as flight levels: "350" becomes "FL350" and
		// "5000" becomes "5000ft".
		if (CCommon.newLevel.value.Length < 4)
		{
			CCommon.newLevelFormated.value = "FL" + CCommon.newLevel.value;
		}
		else
		{
			CCommon.newLevelFormated.value = CCommon.newLevel.value + "ft";
		}

		// Unless forceMsg is set, the next message is chosen from lastMsg. Most steps set both
		// newMsg and lastMsg to the next phase, so each call moves on one step. The three taxi
		// cases and CRUISE first copy the old newMsg into lastMsg. CLIMB, DESCEND and APPROACH
		// repeat themselves, and any other type keeps lastMsg. The radio flags mirror each choice.
		if (!CCommon.forceMsg)
		{
			switch (CCommon.lastMsg.messageType)
			{
			case MessageType.NONE:
				CCommon.newMsg = CCommon.startup;
				CCommon.lastMsg = CCommon.newMsg;
				CCommon.radioButtonStartup = true;
				break;
			case MessageType.STARTUP:
				CCommon.newMsg = CCommon.taxiForDeparture;
				CCommon.lastMsg = CCommon.newMsg;
				CCommon.radioButtonTaxiToRwy = true;
				CCommon.radioButtonStartup = false;
				break;
			case MessageType.TAXI_FOR_DEPARTURE:
			case MessageType.HOLDING_AT_RWY:
			case MessageType.BACKTRACKING:
				CCommon.lastMsg = CCommon.newMsg;
				CCommon.newMsg = CCommon.takeoff;
				CCommon.radioButtonTakeoff = true;
				CCommon.radioButtonTaxiToRwy = false;
				break;
			case MessageType.TAKEOFF:
				CCommon.newMsg = CCommon.airborne;
				CCommon.lastMsg = CCommon.newMsg;
				CCommon.radioButtonDeparture = true;
				CCommon.radioButtonTakeoff = false;
				break;
			case MessageType.AIRBORNE:
				CCommon.newMsg = CCommon.climb;
				CCommon.lastMsg = CCommon.newMsg;
				CCommon.radioButtonClimb = true;
				CCommon.radioButtonDeparture = false;
				break;
			case MessageType.CLIMB:
				CCommon.newMsg = CCommon.climb;
				CCommon.lastMsg = CCommon.newMsg;
				break;
			case MessageType.CRUISE:
				CCommon.lastMsg = CCommon.newMsg;
				CCommon.newMsg = CCommon.cruise;
				break;
			case MessageType.DESCEND:
				CCommon.newMsg = CCommon.descend;
				CCommon.lastMsg = CCommon.newMsg;
				break;
			case MessageType.APPROACH:
				CCommon.newMsg = CCommon.approach;
				CCommon.lastMsg = CCommon.newMsg;
				break;
			case MessageType.DOWNWIND:
				CCommon.newMsg = CCommon.@base;
				CCommon.lastMsg = CCommon.newMsg;
				CCommon.radioButtonBase = true;
				CCommon.radioButtonDownwind = false;
				break;
			case MessageType.BASE:
				CCommon.newMsg = CCommon.final;
				CCommon.lastMsg = CCommon.newMsg;
				CCommon.radioButtonFinal = true;
				CCommon.radioButtonBase = false;
				break;
			case MessageType.FINAL:
				CCommon.newMsg = CCommon.rwyVacated;
				CCommon.lastMsg = CCommon.newMsg;
				CCommon.radioButtonRwyVacated = true;
				CCommon.radioButtonFinal = false;
				break;
			case MessageType.RWY_VACATED:
				CCommon.newMsg = CCommon.taxiToApron;
				CCommon.lastMsg = CCommon.newMsg;
				CCommon.radioButtonTaxiToApron = true;
				CCommon.radioButtonRwyVacated = false;
				break;
			case MessageType.TAXI_TO_APRON:
				CCommon.newMsg = CCommon.onBlocks;
				CCommon.lastMsg = CCommon.newMsg;
				CCommon.radioButtonOnBlocks = true;
				CCommon.radioButtonTaxiToApron = false;
				break;
			default:
				CCommon.newMsg = CCommon.lastMsg;
				break;
			}
		}

		// '!' splits the structure into segments. '$' plus one digit picks an entry of dataList,
		// so only entries 0 to 9 can be reached.
		char[] separators = new char[] { '!' };
		char[] placeholders = new char[] { '$' };
		CCommon.msgTxt = "";
		UniMessage message = CCommon.newMsg;

		string caption;
		switch (CCommon.newMsg.messageType)
		{
		case MessageType.STARTUP:
			caption = "STARTUP";
			break;
		case MessageType.TAXI_FOR_DEPARTURE:
			caption = "TAXI FOR DEPARTURE";
			break;
		case MessageType.HOLDING_AT_RWY:
			caption = "HOLDING SHORT";
			break;
		case MessageType.TAKEOFF:
			caption = "TAKEOFF";
			break;
		case MessageType.AIRBORNE:
			caption = "AIRBORNE";
			break;
		case MessageType.CLIMB:
			caption = "CLIMB";
			break;
		case MessageType.CRUISE:
			caption = "CRUISE";
			break;
		case MessageType.DESCEND:
			caption = "DESCEND";
			break;
		case MessageType.APPROACH:
			caption = "APPROACH";
			break;
		case MessageType.DOWNWIND:
			caption = "DOWNWIND";
			break;
		case MessageType.BASE:
			caption = "BASE";
			break;
		case MessageType.FINAL:
			caption = "FINAL";
			break;
		case MessageType.RWY_VACATED:
			caption = "RWY VACATED";
			break;
		case MessageType.TAXI_TO_APRON:
			caption = "TAXI TO APRON";
			break;
		case MessageType.ON_BLOCKS:
			caption = "ON BLOCKS";
			break;
		case MessageType.THANK_YOU:
			caption = "THANK YOU";
			break;
		default:
			caption = "";
			break;
		}

		// The title shows the current phase, IVAP's process id and both of its window handles.
		CCommon.winTitle = "EasyUnicom     " + caption + "             (c) Patrick Velmeto 2010    <> "
			+ Convert.ToString(CCommon.ivapProcessId) + "     "
			+ Convert.ToString(CCommon.IvapHWnd) + " "
			+ Convert.ToString(CCommon.editHWnd);

		// At most 20 segments are built, and a "break" segment ends early. A structure needs
		// either "break" or 20 segments, or parts[i] goes out of range.
		string[] parts = message.structure.Split(separators);
		for (int i = 0; i < 20; i++)
		{
			if (parts[i] == "break")
			{
				break;
			}
			int position = parts[i].IndexOfAny(placeholders);
			if (position == -1)
			{
				CCommon.msgTxt = CCommon.msgTxt + parts[i];
			}
			bool valueMissing = false;
			while (position != -1)
			{
				// For example, the segment "runway $2" with dataList[2] holding "27" becomes
				// "runway 27".
				int dataIndex = Convert.ToInt32(parts[i].Substring(position + 1, 1));
				UniData data = message.dataList[dataIndex];
				// When messaging the destination, the sector placeholder takes the destination
				// airport instead.
				if (data == CCommon.sector && CCommon.msgToDest)
				{
					data = CCommon.destAirport;
				}
				// The two-character placeholder is removed first. An empty value leaves the gap
				// closed and the whole segment out of msgTxt; a segment whose values are all filled
				// is added once, after its last placeholder.
				parts[i] = parts[i].Remove(position, 2);
				if (data.value != "")
				{
					parts[i] = parts[i].Insert(position, data.value);
				}
				else
				{
					valueMissing = true;
				}
				position = parts[i].IndexOfAny(placeholders);
				if (position == -1 && !valueMissing)
				{
					CCommon.msgTxt = CCommon.msgTxt + parts[i];
				}
			}
		}
		// The flag is set only after msgTxt is complete.
		CCommon.AUTO_REFRESH = true;
	}

	internal static bool ReadFlightPlanFile()
	{
		string path = CCommon.ivapPath;
		try
		{
			// The file is read as KEY=VALUE lines, and later duplicates overwrite earlier ones.
			// Destination and level are skipped while their update is MANUAL. Any exception,
			// including a matching key line with no '=', shows the same message and returns false.
			// Values read before that point stay in place.
			using (StreamReader reader = File.OpenText(path))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					string[] fields = line.Split(new char[] { '=' });
					if (fields[0] == "DEPICAO")
					{
						CCommon.orgAirport.value = fields[1];
					}
					if (fields[0] == "DESTICAO" && CCommon.destAirport.update != DataUpdate.MANUAL)
					{
						CCommon.destAirport.value = fields[1];
					}
					if (fields[0] == "LEVEL" && CCommon.newLevel.update != DataUpdate.MANUAL)
					{
						CCommon.newLevel.value = fields[1];
					}
					if (fields[0] == "ACTYPE")
					{
						CCommon.acType.value = fields[1];
					}
					if (fields[0] == "RULES")
					{
						if (fields[1] == "I")
						{
							CCommon.flightType.value = "IFR";
						}
						if (fields[1] == "V")
						{
							CCommon.flightType.value = "VFR";
						}
					}
				}
			}
		}
		catch (Exception)
		{
			MessageBox.Show("FlightPlan file not found", "EasyUnicom", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Reads the airport file, one airport a line: name (the ICAO code), IATA code (empty for
	/// small fields), city, latitude and longitude in decimal degrees, altitude in feet.
	/// </summary>
	internal static void ReadAirportFile(string path)
	{
		// Each line must have six comma-separated fields. Numbers are parsed with the invariant
		// culture, so '.' is the decimal separator. The lines fill airportList from index 0.
		string[] lines = File.ReadAllLines(path);
		for (int i = 0; i < lines.Length; i++)
		{
			string[] fields = lines[i].Split(new char[] { ',' });
			Airport airport = new Airport();
			airport.name = fields[0];
			airport.iata = fields[1];
			airport.city = fields[2];
			airport.latitude = double.Parse(fields[3], CultureInfo.InvariantCulture);
			airport.longitude = double.Parse(fields[4], CultureInfo.InvariantCulture);
			airport.altitude = short.Parse(fields[5], CultureInfo.InvariantCulture);
			CCommon.airportList[i] = airport;
		}
		// This holds the last filled index, which ProcMsg's loop includes. An empty file gives −1,
		// and the loop then does no work.
		CCommon.iMaxAirportList = lines.Length - 1;
	}

	/// <summary>
	/// Great-circle distance in nm by the spherical law of cosines. The sum is clamped to −1..1
	/// because rounding can push it slightly outside, which would make Acos return NaN. For
	/// example, two points one degree of latitude apart on one meridian give about 60.06 nm.
	/// </summary>
	internal static double CompDistance(double lat1, double long1, double lat2, double long2)
	{
		lat1 = lat1 * DegreesToRadians;
		long1 = long1 * DegreesToRadians;
		lat2 = lat2 * DegreesToRadians;
		long2 = long2 * DegreesToRadians;
		double deltaLong = long2 - long1;
		double sinProduct = Math.Sin(lat1) * Math.Sin(lat2);
		double cosProduct = Math.Cos(lat1) * Math.Cos(lat2) * Math.Cos(deltaLong);
		return EarthRadiusNm * Math.Acos(Math.Max(-1d, Math.Min(1d, sinProduct + cosProduct)));
	}

	/// <summary>
	/// Gives the eight-point direction of the second point as seen from the first. ProcMsg passes
	/// the airport first, so the result says where the aircraft lies from it. The ratio is
	/// east-west over north-south distance, with longitude shrunk by the cosine of the mean
	/// latitude. Above 1.73 (about tan 60°) the answer is E or W; below 0.58 (about tan 30°) it is
	/// N or S; otherwise it is a diagonal. For example, from 50N 4E to 51N 4E the ratio is 0,
	/// giving "N". Identical points return "W".
	/// </summary>
	internal static string CompHdg(double lat1, double long1, double lat2, double long2)
	{
		string direction;
		double meanLat = (lat1 + lat2) / 2d;
		if (lat1 == lat2)
		{
			direction = (long1 < long2) ? "E" : "W";
		}
		else
		{
			double ratio = Math.Abs((long2 - long1) / (lat2 - lat1) * Math.Cos(meanLat * DegreesToRadians));
			if (ratio > 1.73)
			{
				direction = (long2 > long1) ? "E" : "W";
			}
			else if (ratio < 0.58)
			{
				direction = (lat2 > lat1) ? "N" : "S";
			}
			else if (lat2 > lat1)
			{
				direction = (long2 > long1) ? "NE" : "NW";
			}
			else
			{
				direction = (long2 > long1) ? "SE" : "SW";
			}
		}
		return direction;
	}
}
