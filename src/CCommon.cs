/*
 * Keeps the program's shared state in static fields and fills in the radio message for each flight
 * phase. Phase flags, manual-edit flags and FSUIPC offsets sit beside the UniData values that
 * messages draw their text from, the airport data and one UniMessage per phase. SetMessages ties
 * each UniMessage to a structure string and an ordered array of these same shared UniData objects,
 * so one value written to a UniData shows in every message that lists it. SetMessages has to run
 * before any message is composed, since until then each structure is the empty string the
 * UniMessage constructor sets.
 */
using System;
using System.Drawing;
using System.Security.Cryptography;

using System.Globalization; //for currentculture

internal class CCommon : IDisposable
{
 #region General
    /// <summary>
    /// Starts false, and nothing in this class sets it.
    /// </summary>
    public static bool END_PROCESS = false;

    /// <summary>
    /// Both positions start at (100, 100) until reassigned.
    /// </summary>
    public static Point MainWindowPos = new Point(100, 100);
    public static Point Form1Pos = new Point(100, 100);

    public static string ivapPath;

    //Formulare
    public static bool radioButtonStartup = true; //startup
    /// <summary>
    /// Of the eighteen phase flags, only radioButtonStartup starts true.
    /// </summary>
    public static bool radioButtonTaxiToRwy = false; //taxi for departure
    public static bool radioButtonHoldingAtRwy = false; //holding at rwy
    public static bool radioButtonBacktracking = false; //backtracking
    public static bool radioButtonTakeoff = false; //takeoff
    public static bool radioButtonDeparture = false; //departure
    public static bool radioButtonClimb = false; //climb
    public static bool radioButtonCruise = false; //cruise
    public static bool radioButtonDescend = false; //descend
    public static bool radioButtonApproach = false; //approach
    public static bool radioButtonDownwind = false; //downwind
    public static bool radioButtonBase = false; //base
    public static bool radioButtonFinal = false; //final
    public static bool radioButtonRwyVacated = false; //rwy vacated
    public static bool radioButtonTaxiToApron = false; //taxi to apron
    public static bool radioButtonOnBlocks = false; //on Blocks
    public static bool radioButtonThankYou = false; //thank you
    public static bool radioButtonDismiss = false; //Dismiss
    
    /// <summary>
    /// One flag per manually editable item, all false at start; they are plain static bools with no
    /// locking, so a reader sees whatever was last written.
    /// </summary>
    public static bool manualUpdtOrgAirport = false;
    public static bool manualUpdtDestAirport = false;
    public static bool manualUpdtRwy = false;
    public static bool manualUpdtApron = false;
    public static bool manualUpdtFL = false;
    public static bool manualUpdtDep = false;
    public static bool manualUpdtApp = false;
    public static bool manualUpdtAcType = false;

    /// <summary>
    /// Each offset is declared once with a fixed address and a value type whose size has to match
    /// what FSUIPC keeps there; with the FSUIPC client library, Value holds simulator data only
    /// after the connection has processed the offsets.
    /// </summary>
    public static FSUIPC.Offset<Int16> onGround = new FSUIPC.Offset<Int16>(0x0366);
    public static FSUIPC.Offset<Int32> aircraftAltitude = new FSUIPC.Offset<Int32>(0x3324);
    public static FSUIPC.Offset<Int64> latitudeFs = new FSUIPC.Offset<Int64>(0x560);
    public static FSUIPC.Offset<Int64> longitudeFs = new FSUIPC.Offset<Int64>(0x568);
    public static FSUIPC.Offset<Byte> engOn = new FSUIPC.Offset<Byte>(0x894);
    public static FSUIPC.Offset<Int32> aircraftHdg = new FSUIPC.Offset<Int32>(0x580);
    public static FSUIPC.Offset<Int16> units = new FSUIPC.Offset<Int16>(0x0C18);
    public static FSUIPC.Offset<Int16> baroSetting = new FSUIPC.Offset<Int16>(0x330);

 #region objectdefinitions for new solution
    //non displayed and not updated
    public static UniData nullData = new UniData(DataName.NULL_DATA, DataUpdate.UNDEF);

    /// <summary>
    /// Each field is a single shared object, and SetMessages stores references to these rather than
    /// copies, so writing value here updates every message that lists it. The second argument marks
    /// the update kind as AUTO, MANUAL or BOTH.
    /// </summary>
    public static UniData orgAirport = new UniData(DataName.ORG_AIRPORT, DataUpdate.AUTO);
    public static UniData rwy = new UniData(DataName.RWY, DataUpdate.MANUAL);
    public static UniData apron = new UniData(DataName.APRON, DataUpdate.AUTO);
    public static UniData dep = new UniData(DataName.DEPARTURE, DataUpdate.MANUAL);
    public static UniData app = new UniData(DataName.APPROACH, DataUpdate.MANUAL);
    public static UniData destAirport = new UniData(DataName.DEST_AIRPORT, DataUpdate.BOTH);
    public static UniData acType = new UniData(DataName.AC_TYPE, DataUpdate.MANUAL);
    public static UniData fl = new UniData(DataName.FL, DataUpdate.BOTH);
    public static UniData sector = new UniData(DataName.SECTOR, DataUpdate.AUTO);
    public static UniData flightType = new UniData(DataName.FLIGHT_TYPE, DataUpdate.BOTH);
    public static UniData altitude = new UniData(DataName.ALTITUDE, DataUpdate.AUTO);
    public static UniData sectorDistance = new UniData(DataName.SECTOR_DISTANCE, DataUpdate.AUTO);
    public static UniData sectorHdg = new UniData(DataName.SECTOR_HDG, DataUpdate.AUTO);
    public static UniData sectorName = new UniData(DataName.SECTOR_NAME, DataUpdate.AUTO);
    public static UniData acHdg = new UniData(DataName.AC_HDG, DataUpdate.AUTO);
    public static UniData newLevel = new UniData(DataName.NEW_LEVEL, DataUpdate.BOTH);
    /// <summary>
    /// Has the same DataName as newLevel but is a separate AUTO object; startup, airborne, climb
    /// and descend list this one, and no message lists newLevel.
    /// </summary>
    public static UniData newLevelFormated = new UniData(DataName.NEW_LEVEL, DataUpdate.AUTO);
    public static UniData trAlt = new UniData(DataName.TR_ALT, DataUpdate.BOTH);

    /// <summary>
    /// Preallocated for up to 100000 airports, all null; only indices up to iMaxAirportList, the
    /// last airport read, should be read.
    /// </summary>
    public static Airport[] airportList = new Airport[100000];
    public static int iMaxAirportList;
    /// <summary>
    /// Both start as empty Airport objects rather than null, so before any airport is assigned
    /// their fields read as empty strings and zeros.
    /// </summary>
    public static Airport nearestAirport = new Airport();
    public static Airport area = new Airport();
    public static double dToArea;
    public static string hdgToArea;
    public static string nameOfArea;
    /// <summary>
    /// Has no initializer, so it starts as default(FlightState), the value 0.
    /// </summary>
    public static FlightState flightState;

    /// <summary>
    /// One message object per phase; only its type is set here, and its structure stays empty with
    /// ten null data slots until SetMessages runs.
    /// </summary>
    public static UniMessage airborne = new UniMessage(MessageType.AIRBORNE);
    public static UniMessage approach = new UniMessage(MessageType.APPROACH);
    public static UniMessage downwind = new UniMessage(MessageType.DOWNWIND);
    public static UniMessage backtracking = new UniMessage(MessageType.BACKTRACKING);
    public static UniMessage @base = new UniMessage(MessageType.BASE);
    public static UniMessage climb = new UniMessage(MessageType.CLIMB);
    public static UniMessage cruise = new UniMessage(MessageType.CRUISE);
    public static UniMessage descend = new UniMessage(MessageType.DESCEND);
    public static UniMessage final = new UniMessage(MessageType.FINAL);
    public static UniMessage holdingAtRwy = new UniMessage(MessageType.HOLDING_AT_RWY);
    public static UniMessage none = new UniMessage(MessageType.NONE);
    public static UniMessage onBlocks = new UniMessage(MessageType.ON_BLOCKS);
    public static UniMessage rwyVacated = new UniMessage(MessageType.RWY_VACATED);
    public static UniMessage startup = new UniMessage(MessageType.STARTUP);
    public static UniMessage takeoff = new UniMessage(MessageType.TAKEOFF);
    public static UniMessage taxiForDeparture = new UniMessage(MessageType.TAXI_FOR_DEPARTURE);
    public static UniMessage taxiToApron = new UniMessage(MessageType.TAXI_TO_APRON);
    public static UniMessage thankYou = new UniMessage(MessageType.THANK_YOU);
    public static UniMessage dismiss = new UniMessage(MessageType.DISMISS);

    /// <summary>
    /// lastMsg and newMsg are separate objects from none, though each is typed NONE; SetMessages
    /// gives newMsg the bare break structure but leaves lastMsg's structure empty.
    /// </summary>
    public static UniMessage lastMsg = new UniMessage(MessageType.NONE);
    public static UniMessage newMsg = new UniMessage(MessageType.NONE);

    public static bool forceMsg = false;
 #endregion

 //Variables for sanity check by AutoRefresh, Manual refresh and SendMsgToATC
    public static string msgTxt = "";
    public static string winTitle = "EasyUnicom                                         (c) Jane Doe 2010";
    public static bool msgToDest = false;

 //Settings from file and GUI
    public static bool AUTO_REFRESH = true;
    /// <summary>
    /// As an Int16 the setting cannot exceed 32767; 5000 is the start value until the settings
    /// replace it.
    /// </summary>
    public static Int16 transitionAltitude = 5000;

    //Information from XML Win!!!
    public static Int16 ivapProcessId;
    /// <summary>
    /// Both handles are IntPtr.Zero until set; SendKeysToIvap.SendMsg reads IvapHWnd on each send,
    /// so a handle stored here is used from the next message on.
    /// </summary>
    public static IntPtr IvapHWnd;
    public static IntPtr editHWnd;
    public static bool isIvapV1 = false;

 #region helper for compatibility with FSInn
    public static bool isManualIvap = false;
 #endregion

 #endregion

 #region General functions
    /// <summary>
    /// Gives each call its structure and data list in ProcMsg's format: segments split by '!',
    /// the last one "break"; "$N" stands for dataList[N], and a segment whose value is empty is
    /// left out.
    /// </summary>
    public static void SetMessages() {
      // The number after each $ indexes the array passed on the next line, so $4 here is
      // orgAirport and $8 is newLevelFormated; reordering that array changes which value each
      // placeholder shows. $0 appears twice, so the sector text is placed at both spots.
      startup.setStructure("$0 traffic!, $1!, $2 nm! $3! $0!, starting up! at $4! apron $5!, $6! to $7!, $8!break");
      // Nine entries fill slots 0 to 8 of the ten; a list longer than ten would fail inside
      // setDataList.
      startup.setDataList(new UniData[] { sector, acType, sectorDistance, sectorHdg, orgAirport, apron, flightType, destAirport, newLevelFormated });
      taxiForDeparture.setStructure("$0 traffic!, $1! taxiing! to runway $2!break");
      taxiForDeparture.setDataList(new UniData[] { sector, acType, rwy });
      holdingAtRwy.setStructure("$0 traffic!, $1! holding short! of runway $2!break");
      holdingAtRwy.setDataList(new UniData[] { sector, acType, rwy });
      backtracking.setStructure("$0 traffic!, $1! backtracking! runway $2!break");
      backtracking.setDataList(new UniData[] { sector, acType, rwy });
      // takeoff is the only short call with a fourth item: $3 is dep, so a departure value of
      // "ABC" yields the segment ", ABC departure".
      takeoff.setStructure("$0 traffic!, $1! taking off! runway $2!, $3 departure!break");
      takeoff.setDataList(new UniData[] { sector, acType, rwy, dep });
      // With sectorDistance set to "12", the segment ", $2 nm" becomes ", 12 nm"; in airborne,
      // altitude and newLevelFormated are $5 and $6, while climb and descend list them as $4 and
      // $5.
      airborne.setStructure("$0 traffic!, $1!, $2 nm! $3! $0!, departing! via $4!, $5!, climbing to $6!break");
      airborne.setDataList(new UniData[] { sector, acType, sectorDistance, sectorHdg, dep, altitude, newLevelFormated });
      climb.setStructure("$0 traffic!, $1!, $2 nm! $3! $0!, $4!, climbing to $5!break");
      climb.setDataList(new UniData[] { sector, acType, sectorDistance, sectorHdg, altitude, newLevelFormated });
      cruise.setStructure("$0 traffic!, $1!, $2 nm! $3! $0!, cruising! at $4! to $5!break");
      cruise.setDataList(new UniData[] { sector, acType, sectorDistance, sectorHdg, altitude, destAirport });
      descend.setStructure("$0 traffic!, $1!, $2 nm! $3! $0!, $4!, descending to $5!break");
      descend.setDataList(new UniData[] { sector, acType, sectorDistance, sectorHdg, altitude, newLevelFormated });
      approach.setStructure("$0 traffic!, $1!, $2 nm! $3! $0!, $4!, approaching! via $5!break");
      approach.setDataList(new UniData[] { sector, acType, sectorDistance, sectorHdg, altitude, app });
      // downwind, base, final and the runway calls all list sector, acType and rwy, but each gets
      // its own new array.
      downwind.setStructure("$0 traffic!, $1! downwind! runway $2!break");
      downwind.setDataList(new UniData[] { sector, acType, rwy });
      @base.setStructure("$0 traffic!, $1! base! runway $2!break");
      @base.setDataList(new UniData[] { sector, acType, rwy });
      final.setStructure("$0 traffic!, $1! final! runway $2!break");
      final.setDataList(new UniData[] { sector, acType, rwy });
      rwyVacated.setStructure("$0 traffic!, $1! vacated! runway $2!break");
      rwyVacated.setDataList(new UniData[] { sector, acType, rwy });
      taxiToApron.setStructure("$0 traffic!, $1! taxiing! to apron $2!break");
      taxiToApron.setDataList(new UniData[] { sector, acType, apron });
      onBlocks.setStructure("$0 traffic!, $1! on blocks! at apron $2!break");
      onBlocks.setDataList(new UniData[] { sector, acType, apron });
      // thankYou and dismiss never get a data list and keep ten null slots, since their structures
      // use no $N.
      thankYou.setStructure("thank you!break");
      dismiss.setStructure("disregard!break");
      // No phase yet: a refresh that comes before the first call is chosen composes nothing.
      newMsg.setStructure("break");
    }

    #region IDisposable Support
    private void ReleaseResources() {
    }

    protected virtual void Dispose(bool disposing) {
      if (disposing == true)
        this.ReleaseResources();

    }

    public void Dispose() {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion IDisposable Support
 #endregion

}
