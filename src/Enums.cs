/// <summary>
/// Enumerations of flight phases, data update modes, data field names and message kinds.
/// MessageType lists the messages that MainWindow's Next button steps through, from NONE to
/// ON_BLOCKS; THANK_YOU and DISMISS sit outside that chain.
/// </summary>
internal enum FlightState {
	CONNECTED,
	ENGINE_STARTED,
	TAXI_TO_RWY,
	READY_TO_TAKEOFF,
	AIRBORNE,
	CLIMBING,
	CRUISING,
	DESCENDING,
	APPROACHIN,
	DOWNWIND,
	BASE,
	FINAL,
	LANDED,
	TAXI_TO_APRON,
	CLOSE_DOWN
};

internal enum DataUpdate {
	UNDEF,
	AUTO,
	MANUAL,
	BOTH
};

internal enum DataName {
	NULL_DATA,
	ALTITUDE,
	SECTOR,
	AC_TYPE,
	AC_HDG,
	ORG_AIRPORT,
	RWY,
	APRON,
	DEPARTURE,
	APPROACH,
	DEST_AIRPORT,
	FL,
	FLIGHT_TYPE,
	SECTOR_DISTANCE,
	SECTOR_HDG,
	SECTOR_NAME,
	NEW_LEVEL,
	TR_ALT
};

internal enum MessageType {
	NONE,
	STARTUP,
	TAXI_FOR_DEPARTURE,
	HOLDING_AT_RWY,
	BACKTRACKING,
	TAKEOFF,
	AIRBORNE,
	CLIMB,
	CRUISE,
	DESCEND,
	APPROACH,
	DOWNWIND,
	BASE,
	FINAL,
	RWY_VACATED,
	TAXI_TO_APRON,
	ON_BLOCKS,
	THANK_YOU,
	DISMISS
};
