-- Sample metadata database, the plain (unencrypted) SQLite form the metadata services read
-- through ODBC. The kernel opens this one database for both metadata services, so it also holds the
-- pre-GTIS4.5 tables of 044_TorlalorINSITEKernelMetadataServ/data/Metadata.sql. Build:
-- cat ../../044_TorlalorINSITEKernelMetadataServ/data/Metadata.sql Metadata.sql | sqlite3 Metadata.SQLite
-- One engine system (family 1) with its ECM (Ecu 1). Parameter ids (ParameterKey) are those of
-- 170_NemesisCore/data/Sample.cbf; UOM holds the unit id of xml/Units.xml. FAN_CONTROL_MODE is
-- defined by the configuration (148_ConfigMetadataCaching/data/Sample.pcfg) alone.

CREATE TABLE Family (Id INTEGER PRIMARY KEY, Name TEXT, CRCode TEXT, ReferenceName TEXT, FirmwareType TEXT);
CREATE TABLE Ecu (Id INTEGER PRIMARY KEY, Name TEXT, FamilyId INTEGER, ModuleId INTEGER, IsEngine INTEGER, IsMachine INTEGER);
CREATE TABLE Parameters (Id INTEGER PRIMARY KEY, EcuId INTEGER, ParameterKey INTEGER, Name TEXT,
    ECUAccessMethods INTEGER, PGN INTEGER, ByteNumber INTEGER, OffsetBit INTEGER, NumberOfBits INTEGER,
    Scaling REAL, Offset REAL, NonStandard INTEGER, UOM TEXT, ValueMinimum REAL, ValueMaximum REAL,
    ValueDefault REAL, ComplexRuleType TEXT, ComplexRuleData TEXT, SystemStandards INTEGER);
-- Smart devices (devices other than Torlalor ECUs) the bus scan recognises: none here.
CREATE TABLE SMUConfig (Id INTEGER PRIMARY KEY, Name TEXT);
CREATE TABLE SmartServicesDevice (Id INTEGER PRIMARY KEY, Module INTEGER, MiddleTierType INTEGER, ModuleType INTEGER,
    DeviceIndex INTEGER, IPAddress TEXT, IPPort INTEGER, Manufacturer TEXT, ExtAttributes TEXT);

INSERT INTO Family VALUES (1, 'SampleEngine', 'CR1', 'SampleEngine', 'GTIS45');
INSERT INTO Ecu VALUES (1, 'SampleECM', 1, 1, 1, 0);

INSERT INTO Parameters VALUES (1, 1, 1179649, 'ENGINE_SPEED', 1, 61444, 4, 0, 16, 0.125, 0, 0, '1', 0, 8000, 800, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2, 1, 1179650, 'COOLANT_TEMPERATURE', 1, 65262, 1, 0, 8, 1, -40, 0, '3', -40, 210, 85, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3, 1, 1179651, 'IDLE_SPEED_SETPOINT', 3, NULL, NULL, NULL, 16, 1, 0, 0, '1', 500, 1200, 700, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4, 1, 1245186, 'SEC_KEY', 3, NULL, NULL, NULL, 16, 1, 0, 255, '', 0, 65535, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (5, 1, 1310721, 'ECM_RUN_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6, 1, 1310722, 'ENGINE_SPEED_LIMIT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '1', 0, 8000, 0, NULL, NULL, 0);

-- Features (Type: the detect type) and the parameters of their subfeatures: the idle speed feature
-- holds IDLE_SPEED_SETPOINT (Parameters.Id 3); fan control's parameter is defined by the PCFG alone.
CREATE TABLE Features (Id INTEGER PRIMARY KEY, Name TEXT, Type INTEGER, EcuId INTEGER);
CREATE TABLE SubFeatures (Id INTEGER PRIMARY KEY, ParentFeatureId INTEGER, Name TEXT);
CREATE TABLE SubFeatureParameters (SubFeaturesId INTEGER, ParameterId INTEGER);
INSERT INTO Features VALUES (1, 'Idle Speed Control', 4, 1);
INSERT INTO Features VALUES (2, 'Fan Control', 4, 1);
INSERT INTO SubFeatures VALUES (1, 1, 'Idle Speed');
INSERT INTO SubFeatures VALUES (2, 2, 'Fan Mode');
INSERT INTO SubFeatureParameters VALUES (1, 3);

-- The engine start/stop override: its state (0 inactive, 1 active, 2 unknown), the engine running
-- time remaining (s) and the engine speed; the override operation (82, known to the ECM by its
-- name) takes the test state as its argument (0 start, 1 stop).
INSERT INTO Parameters VALUES (7, 1, 16824570, 'HYBRID_ENG_STARTSTOP_OVERRIDE_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 2, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8, 1, 16824571, 'HYBRID_ENG_RUNNING_TIME_REMAINING', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9, 1, 16782467, 'HYBRID_ENG_SPEED', 1, NULL, NULL, NULL, 16, 1, 0, 0, '1', 0, 8000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (10, 1, 16788037, 'HYBRID_ENG_STARTSTOP_OVERRIDE_TEST_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (11, 1, 82, 'HYBRID_ENG_STARTSTOP_OVERRIDE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);

-- The system ID and dataplate feature (3429, FeatureIdentifier.SystemIDDataPlateGTIS45) and its
-- system ID (3352), the element through which the features-and-parameters data object model
-- (126) writes a module's values; the code gives the parameter no name, so it carries its role's.
INSERT INTO Parameters VALUES (3352, 1, 3352, 'SYSTEM_ID', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 1001, NULL, NULL, 0);
INSERT INTO Features VALUES (3429, 'System ID and Dataplate', 4, 1);
INSERT INTO SubFeatures VALUES (3430, 3429, 'System ID');
INSERT INTO SubFeatureParameters VALUES (3430, 3352);

-- AFT SCR maintenance v2 (021): the feature status (a FeatureStatus number: 0 inactive, 8 engine
-- running, 10-13 a replacement complete, 14 the same component again) and the reset operation
-- (0x00210004, known to the ECM by its name), which takes the replaced component (5-8) as its
-- argument. The add-in names no ids, so they carry the feature's name.
INSERT INTO Parameters VALUES (2162689, 1, 2162689, 'AFT_SCR_MAINTENANCE_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 14, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2162690, 1, 2162690, 'AFT_SCR_MAINTENANCE_REPLACEMENT_TYPE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 5, 8, 5, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2162692, 1, 2162692, 'AFT_SCR_MAINTENANCE_RESET', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);

-- AFT SCR system cleaning test (053): whether the ECM supports it (1), its Test Status Enum (a
-- TestStatus number: 0 inactive, 1 active, 2 complete, 3-16 a condition that keeps it from
-- running) and its operation (0x00530003, known to the ECM by its name), which takes the test state
-- (0 start, 1 stop) as its argument; the add-in names no ids for them, so they carry the test's
-- name (with a 2: 040's cleaning test has its own). Its monitors, the engine speed and the SCR
-- intake temperature and its target, are those 040 reads (below).
INSERT INTO Parameters VALUES (5439489, 1, 5439489, 'AFT_SCR_SYSTEM_CLEANING2_TEST_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (5439490, 1, 5439490, 'AFT_SCR_SYSTEM_CLEANING2_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (5439491, 1, 5439491, 'AFT_SCR_SYSTEM_CLEANING2_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The aftertreatment SCR performance test (118): its enable, user-selectable and status tokens
-- (overall status, intake and outlet NOx sensor and catalyst results, as the test's enumerations
-- number them), the monitored aftertreatment values, and the test operation (0x57, which the code
-- names no name for: it carries the test's), whose test state argument (16788037) starts (0) or
-- stops (1) it. Id is the ParameterKey.
INSERT INTO Parameters VALUES (16824865, 1, 16824865, 'AFT_SCR_PERF_TEST_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16824877, 1, 16824877, 'AFT_SCR_PERF_TEST_USER_SELECTABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16824878, 1, 16824878, 'AFT_SCR_PERF_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16825215, 1, 16825215, 'AFT_NOX_IN_SENSOR_PERF_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 2, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16796308, 1, 16796308, 'AFT_NOX_OUT_SENSOR_PERF_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 2, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16824879, 1, 16824879, 'AFT_SCR_CATALYST_PERF_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 2, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16805165, 1, 16805165, 'AFT_INJECTOR_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16805181, 1, 16805181, 'AFT_DPF_SOOT_LOAD', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16796704, 1, 16796704, 'AFT_DPF_INTAKE_TEMPERATURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 800, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16820129, 1, 16820129, 'AFT_INTAKE_NOX', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11801', 0, 3000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16817645, 1, 16817645, 'AFT_SCR_OUTLET_TEMPERATURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 800, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16817528, 1, 16817528, 'AFT_SCR_INTAKE_TEMPERATURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16820174, 1, 16820174, 'AFT_OUTLET_NOX', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11801', 0, 3000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16796087, 1, 16796087, 'AFT_DOC_INTAKE_TEMPERATURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 800, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16790569, 1, 16790569, 'BAROMETRIC_AIR_PRESSURE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '11802', 0, 150, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16823942, 1, 16823942, 'EXHAUST_VOLUMETRIC_FLOWRATE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11803', 0, 5000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16783439, 1, 16783439, 'OEM_AMBIENT_AIR_TEMPERATURE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '3', -40, 80, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (87, 1, 87, 'AFT_SCR_PERFORMANCE_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The aftertreatment SCR system cleaning test (040): the SCR intake temperature and its target
-- (°C), the cleaning method (0 low/soot cleaning, 1 medium/desorb, 2 high/decoke), the engine
-- state, the elapsed and minimum test time and the desorb and decoke timers (s), the moderate
-- loading level (%), the test status (the device codes of the test's TestStatus), the
-- aftertreatments the cleaning is enabled on (1 the first, 2 the second, 3 both) and the leg (the
-- aftertreatment under test); the cleaning operation (212, known to the ECM by the test's name, as
-- the code names none) takes the test state (0 start, 1 stop) and the leg. The engine speed
-- (16782467) and the test state (16788037) are the engine start/stop override's.
INSERT INTO Parameters VALUES (16827720, 1, 16827720, 'AFT_SCR_CLEANING_METHOD', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 2, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827722, 1, 16827722, 'AFT_SCR_CLEANING_ENGINE_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827723, 1, 16827723, 'AFT_SCR_TARGET_INTAKE_TEMPERATURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', 0, 1000, 500, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827724, 1, 16827724, 'AFT_SCR_CLEANING_ELAPSED_TIME', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827725, 1, 16827725, 'AFT_SCR_CLEANING_MINIMUM_TIME', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 1800, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827712, 1, 16827712, 'AFT_SCR_DESORB_TIMER', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 1800, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827714, 1, 16827714, 'AFT_SCR_DECOKE_TIMER', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 3600, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16830159, 1, 16830159, 'AFT_SCR_MODERATE_LOADING_LEVEL', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 40, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827731, 1, 16827731, 'AFT_SCR_CLEANING_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16830839, 1, 16830839, 'AFT_SCR_CLEANING_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 3, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827124, 1, 16827124, 'AFT_SCR_CLEANING_LEG_NUMBER', 3, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 2, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (212, 1, 212, 'AFT_SCR_SYSTEM_CLEANING_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);

-- AFT dosing learn reset (017): the reset operation (0x00170001, known to the ECM by its name),
-- which takes no argument. The add-in names no id, so it carries the feature's name.
INSERT INTO Parameters VALUES (1507329, 1, 1507329, 'AFT_DOSING_LEARN_RESET', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The ADEF system leak test (112): the test's enable (1 enabled), counts and status (0 not
-- started, 2 under way, 1 passed, -1 failed), the DEF doser state (a DoserState number) and the
-- DEF pressure (kPa) it monitors; its start/stop command (written: 0 start, 1 stop) and the
-- command's response (0 success); the ECM code, SO number, engine distance (km) and engine run
-- time (s) of its external file data. The part names the ids, not the names.
INSERT INTO Parameters VALUES (16824033, 1, 16824033, 'ADEF_SYSTEM_LEAK_TEST_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16806694, 1, 16806694, 'ADEF_SYSTEM_LEAK_TEST_COUNTS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16824072, 1, 16824072, 'ADEF_SYSTEM_LEAK_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', -1, 2, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16823953, 1, 16823953, 'DEF_DOSER_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 15, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16808328, 1, 16808328, 'DEF_PRESSURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11201', 0, 1000, 900, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1040360, 1, 1040360, 'ADEF_SYSTEM_LEAK_TEST_START_STOP', 3, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1040363, 1, 1040363, 'ADEF_SYSTEM_LEAK_TEST_RESPONSE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);

-- The ADEF system leak test v2 (095): the test's enable (1 enabled), counts and status (a
-- TestStatus number: 0 inactive, 1 active, 3 engine running ... 12 doser lost pressure), the DEF
-- doser state (a DoserState number) and the DEF pressure (kPa) it checks before a start; its
-- operation (0x77, known to the ECM by its name, which the part does not give, so it carries the
-- test's) takes the test state as its argument (0 start, 1 stop); the ECM code, SO number,
-- engine distance (km) and engine run time (s) of its export file. The DEF doser state, DEF
-- pressure and the export file's parameters are the same as 112's.
INSERT INTO Parameters VALUES (16825834, 1, 16825834, 'ADEF_LEAK_TEST_V2_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16825950, 1, 16825950, 'ADEF_LEAK_TEST_V2_COUNTS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16825952, 1, 16825952, 'ADEF_LEAK_TEST_V2_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (119, 1, 119, 'ADEF_LEAK_TEST_V2', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16777346, 1, 16777346, 'ECM_CODE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 99999999, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16785851, 1, 16785851, 'SO_NUMBER', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 99999999, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16789270, 1, 16789270, 'ENGINE_DISTANCE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '11202', 0, 99999999, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16777244, 1, 16777244, 'ENGINE_RUN_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
-- AFT SCR maintenance (006, through the ConMan worker of 187): the reset of a component and the
-- status are 021's; "replace all" runs the system reset (known to the ECM by its name, SYS_RESET;
-- the code names no id).
INSERT INTO Parameters VALUES (393220, 1, 393220, 'SYS_RESET', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The AFT SCR system health monitor (047): the SCR conversion efficiency (%), the intake and
-- outlet NOx (ppm) and the DEF quality (%) it monitors, and its reset operation (4701, known to
-- the ECM by its name; the part names no id, so the operation carries the feature's name). Its
-- status (4702: not complete, complete - pass, complete - fail) is an enumeration, defined by the
-- configuration alone (148_ConfigMetadataCaching/data/Sample.pcfg).
INSERT INTO Parameters VALUES (16820653, 1, 16820653, 'AFT_SCR_CONVERSION_EFFICIENCY', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16820130, 1, 16820130, 'AFT_INTAKE_NOX_CORRECTED', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11801', 0, 3000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16820175, 1, 16820175, 'AFT_OUTLET_NOX_CORRECTED', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11801', 0, 3000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16816339, 1, 16816339, 'AFT_DEF_QUALITY', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4701, 1, 4701, 'AFT_SCR_SYSTEM_HEALTH_MONITOR_RESET', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The AFT DEF system leak test (008), TIS 5831 (aftertreatment 1, dosing valve 1): whether the ECM
-- lets it run (1), its status (a Status number: 11 the doser primed, 12 lost pressure, 0 inactive
-- ...), the time (s) the primed system is held under pressure, and its operation (0x00080004,
-- known to the ECM by the test's name), which takes the test state (16788037: 0 start, 1 stop).
-- The part names no ids: these carry the test's name; the DEF pressure (16808328) is 112's.
INSERT INTO Parameters VALUES (524289, 1, 524289, 'AFT_DEF_SYSTEM_LEAK_TEST_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (524290, 1, 524290, 'AFT_DEF_SYSTEM_LEAK_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (524291, 1, 524291, 'AFT_DEF_SYSTEM_LEAK_TEST_TIME', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 1200, NULL, NULL, 0);
INSERT INTO Parameters VALUES (524292, 1, 524292, 'AFT_DEF_SYSTEM_LEAK_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The aftertreatment SCR air supply valve click test, right bank (061): its status (a TestStatus
-- value), its click time (s, 1 to 60) and its operation (known to the ECM by the test's name), which
-- takes the test state (0 start, 1 stop, 16788037) and the click time. Ids: table 0x003D of the
-- sample ECM.
INSERT INTO Parameters VALUES (3997697, 1, 3997697, 'AFT_SCR_AIR_SUPPLY_VALVE_CLICK_TEST_STATUS_RB', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3997698, 1, 3997698, 'AFT_SCR_AIR_SUPPLY_VALVE_CLICK_TIME_RB', 1, NULL, NULL, NULL, 8, 1, 0, 0, '6', 1, 60, 5, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3997696, 1, 3997696, 'AFTERTREATMENT_SCR_AIR_SUPPLY_VALVE_CLICK_TEST_RIGHT_BANK', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The aftertreatment DEF doser accuracy test (081): its status (a TestStatus number), its start
-- and stop operations (0x00810002, 0x00810003, known to the ECM by their names: the part names
-- no ids, so they take the part's own and carry the test's name), and the DEF tank level (%) and
-- temperature (°C) it monitors (003's tokens), beside the DEF pressure and engine speed above.
INSERT INTO Parameters VALUES (8454145, 1, 8454145, 'AFT_DEF_DOSER_ACCURACY_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8454146, 1, 8454146, 'AFT_DEF_DOSER_ACCURACY_TEST_START', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8454147, 1, 8454147, 'AFT_DEF_DOSER_ACCURACY_TEST_STOP', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16817895, 1, 16817895, 'AFT_DEF_TANK_LEVEL', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16822067, 1, 16822067, 'AFT_DEF_TANK_TEMPERATURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 100, 0, NULL, NULL, 0);
-- The DEF doser system heater test (103), TIS 16973825 (0x01030001, aftertreatment 1 line heater
-- relay) and 16973841 (0x01030011, pump heater relay): for each, whether the ECM lets it run (1),
-- its status (a DEFDoserSystemHeaterTestStatus number: 1 active, 0 inactive, 5 retry limit reached,
-- 6 time expired ...), the time (s) of the test, the attempts made and the maximum retries, and its
-- operation (known to the ECM by the test's name), which takes the test state (16788037: 0 start,
-- 1 stop). The part names no ids: these are the test's own, in its range 0x0103nnnn.
INSERT INTO Parameters VALUES (16973826, 1, 16973826, 'DEF_LINE_HEATER_RELAY_TEST_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16973827, 1, 16973827, 'DEF_LINE_HEATER_RELAY_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16973828, 1, 16973828, 'DEF_LINE_HEATER_RELAY_TEST_TIMER', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 300, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16973829, 1, 16973829, 'DEF_LINE_HEATER_RELAY_TEST_ATTEMPTS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16973830, 1, 16973830, 'DEF_LINE_HEATER_RELAY_TEST_MAX_RETRIES', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16973831, 1, 16973831, 'DEF_LINE_HEATER_RELAY_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16973842, 1, 16973842, 'DEF_PUMP_HEATER_RELAY_TEST_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16973843, 1, 16973843, 'DEF_PUMP_HEATER_RELAY_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16973844, 1, 16973844, 'DEF_PUMP_HEATER_RELAY_TEST_TIMER', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 300, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16973845, 1, 16973845, 'DEF_PUMP_HEATER_RELAY_TEST_ATTEMPTS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16973846, 1, 16973846, 'DEF_PUMP_HEATER_RELAY_TEST_MAX_RETRIES', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16973847, 1, 16973847, 'DEF_PUMP_HEATER_RELAY_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The AFT DEF doser pump manual override test (097): its enable and user-selective tokens (1
-- enabled), test time and timer (s), test mode (1-3), status (the test's TestStatusEnum codes)
-- and requested pump command (the mode to run), the doser pump frequency (Hz), the DEF pressure
-- sensor voltage (mV), the DEF pressure peak and average (kPa) and the test operation (241, known
-- to the ECM by the test's name, as the code names none), which takes the test state (16788037:
-- 0 start, 1 stop) and the pump command. The part names the ids, not the names.
INSERT INTO Parameters VALUES (16831860, 1, 16831860, 'AFT_DEF_DOSER_PUMP_MAN_OVERRIDE_TEST_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16831861, 1, 16831861, 'AFT_DEF_DOSER_PUMP_MAN_OVERRIDE_USER_SELECTIVE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16831862, 1, 16831862, 'AFT_DEF_DOSER_PUMP_MAN_OVERRIDE_TEST_TIME', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 300, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16831863, 1, 16831863, 'AFT_DEF_DOSER_PUMP_MAN_OVERRIDE_TEST_MODE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 3, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16831864, 1, 16831864, 'AFT_DEF_DOSER_PUMP_MAN_OVERRIDE_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16831865, 1, 16831865, 'AFT_DEF_DOSER_PUMP_MAN_OVERRIDE_TEST_TIMER', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16831866, 1, 16831866, 'AFT_DEF_DOSER_PUMP_COMMAND_REQUESTED', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 3, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16831630, 1, 16831630, 'AFT_DEF_DOSER_PUMP_FREQUENCY', 1, NULL, NULL, NULL, 8, 1, 0, 0, '9895937', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16809678, 1, 16809678, 'AFT_DEF_PRESSURE_SENSOR_VOLTAGE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '9895938', 0, 5000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16831644, 1, 16831644, 'AFT_DEF_PRESSURE_PEAK_VALUE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11201', 0, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16831669, 1, 16831669, 'AFT_DEF_PRESSURE_AVERAGE_VALUE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11201', 0, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (241, 1, 241, 'AFT_DEF_DOSER_PUMP_MANUAL_OVERRIDE_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The aftertreatment DPF restriction test (015): its status (an AftertreatmentDPFRestrictionTestStatus
-- number: 0 inactive, 1 active, 21 pass, 22 fail ...), the filter condition (0 default, 1 clean, 2
-- light, 3 heavy not full, 4 heavy full), the system serial number and engine distance (km) of its
-- log (the ECM code and engine run time are 095's), the exhaust flow element (m³/h), differential
-- pressure (kPa) and test log it reads at the end, the restriction thresholds before and after
-- cleaning, the test operation (118, known to the ECM by the test's name, as the code names none),
-- which takes the test state (16788037: 0 start, 1 stop) and the filter condition, and the
-- parameters it monitors, named as the code names them (it names no ids: 0x00150101 on, the part's range).
INSERT INTO Parameters VALUES (16825830, 1, 16825830, 'AFT_DPF_RESTRICTION_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16825884, 1, 16825884, 'AFT_DPF_RESTRICTION_TEST_FILTER_CONDITION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 4, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3003, 1, 3003, 'SYSTEM_SERIAL_NUMBER', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 99999999, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16789287, 1, 16789287, 'ENGINE_TOTAL_DISTANCE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '11202', 0, 99999999, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16825877, 1, 16825877, 'AFT_DPF_RESTRICTION_TEST_EXHAUST_FLOW', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11803', 0, 5000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16825876, 1, 16825876, 'AFT_DPF_RESTRICTION_TEST_DELTA_PRESSURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16825882, 1, 16825882, 'AFT_DPF_RESTRICTION_TEST_LOG', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16825999, 1, 16825999, 'AFT_DPF_RESTRICTION_BEFORE_FLOW_THRESHOLD', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11803', 0, 5000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16825803, 1, 16825803, 'AFT_DPF_RESTRICTION_BEFORE_DELTA_P_THRESHOLD', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16826043, 1, 16826043, 'AFT_DPF_RESTRICTION_AFTER_FLOW_THRESHOLD', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11803', 0, 5000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16826042, 1, 16826042, 'AFT_DPF_RESTRICTION_AFTER_DELTA_P_THRESHOLD', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (118, 1, 118, 'AFT_DPF_RESTRICTION_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376513, 1, 1376513, 'AftRstrctScalingCal', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376514, 1, 1376514, 'AirIntakeSystemPlugIssue', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376515, 1, 1376515, 'AirMdulDPFRstrctnTestSts', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376516, 1, 1376516, 'AirMdulDPFRstrctnTestTstPt', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376517, 1, 1376517, 'AirMdulDPFRstrctnTestPerfCond', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376518, 1, 1376518, 'AirMdulLwFlwDPFRstrctnTstSts', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376519, 1, 1376519, 'AMOUDPFRestrictionDesire', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376520, 1, 1376520, 'ApplicationDataStatus', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376521, 1, 1376521, 'AsDesiredAirMassFlowIntern', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376522, 1, 1376522, 'AsDesiredAirMassFlow', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376523, 1, 1376523, 'AsDesiredReductionAgentRate', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376524, 1, 1376524, 'AsPrimaryDPFIntakePress', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376525, 1, 1376525, 'AsPrimaryDPFOutletPress', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376526, 1, 1376526, 'AsPrimaryDPFPress', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376527, 1, 1376527, 'BarometricPress', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376528, 1, 1376528, 'BoostPress', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376529, 1, 1376529, 'DiffAmbientAirPress1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376530, 1, 1376530, 'DiffAmbientAirPress2', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376531, 1, 1376531, 'DiffAmbientAirPress3', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376532, 1, 1376532, 'DiffAmbientAirPress4', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376533, 1, 1376533, 'DPFRestriction', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376534, 1, 1376534, 'ECMHrsOfOperation', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376535, 1, 1376535, 'EGRActltMassFlowRate', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376536, 1, 1376536, 'EGRDsrdValveActuatorDutyRatio', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376537, 1, 1376537, 'ExtndRegenActvSts', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376538, 1, 1376538, 'FinalEgrCoolerInCoolantPress', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376539, 1, 1376539, 'FinalEgrCoolerInCoolantTemp', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 210, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376540, 1, 1376540, 'FinalEgrCoolerOutCoolantPress', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376541, 1, 1376541, 'FinalEgrCoolerOutCoolantTemp', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 210, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376542, 1, 1376542, 'FltrPerfDorCondCAed', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376543, 1, 1376543, 'FltrPerfDorCondECMLPDDFlsnPrevr', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376544, 1, 1376544, 'Fuel1Temperature', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 210, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376545, 1, 1376545, 'Fuel2DeliveryRate', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376546, 1, 1376546, 'GasolineParticulateFilterTempDesired', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 210, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376547, 1, 1376547, 'GasolineParticulateFilterIntakePress', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376548, 1, 1376548, 'IntAirMassFlow', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376549, 1, 1376549, 'LowressureEgrFlow', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376550, 1, 1376550, 'NitrogenOxidesMassFlowRatePostSCR', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376551, 1, 1376551, 'NOxInMassFlowRatePreSCR', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376552, 1, 1376552, 'NOxInMassFlowRateSensor', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376553, 1, 1376553, 'NOxOutMassFlowRatePreSCR', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376554, 1, 1376554, 'OFDPFRestrictBaselineThrshld', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376555, 1, 1376555, 'OFDpfRestrctnDistncVetoConditionMet', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376556, 1, 1376556, 'OFDpfRestrctnDsrdAirMassFlow', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376557, 1, 1376557, 'OFDPFRestrictFinalRestrictThrshld', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376558, 1, 1376558, 'OFDPFRestrictIntermediateRestrctThrshld', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376559, 1, 1376559, 'OFDPFRstrctnDistnceIGTimer', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376560, 1, 1376560, 'OFDPFRestrictRecentlyUpdatedThrshld', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376561, 1, 1376561, 'OFDPFRestrictStockThrshld', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376562, 1, 1376562, 'OFDpfRestrictTestHardRestrictDist', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11202', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376563, 1, 1376563, 'OFDPFRestrictTestIAPIFinalDistanceIGTimeOut', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376564, 1, 1376564, 'OFDpfRestrictTestMediumWarmingUpDist', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11202', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376565, 1, 1376565, 'OFDPFRestrictTestRestrictednessConditionsMet', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376566, 1, 1376566, 'OFDpfRestrictTestSeqActiveFlag', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376567, 1, 1376567, 'OFDPFRestrictTestSoftRestrictDist', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11202', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376568, 1, 1376568, 'OFDpfRestrictTestWarmingUpConditionsMet', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376569, 1, 1376569, 'OFDPFRestrictTestWarmingUpIAPIDstncIGTimOut', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376570, 1, 1376570, 'OFDPFRestrictTestWarmingUpIAPIIGTimeOut', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376571, 1, 1376571, 'OFDPFRestrictTestWrmUpIAPIFinlDstncIGTimOut', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376572, 1, 1376572, 'OFDPFRestriction', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376573, 1, 1376573, 'OFDpfRestrictnMaxAssistDistance', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11202', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376574, 1, 1376574, 'OFDpfRestrictnMaxAccelTimer', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376575, 1, 1376575, 'OFDpfRestrictnMaxAirMassFlow', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376576, 1, 1376576, 'OFDpfRestrictnMaxEngSpeedReqMet', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376577, 1, 1376577, 'OFDpfRestrictnMaxEngSpeedStbltyTmr', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376578, 1, 1376578, 'OxygenSensor2LambdaEquivalenceRatio', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376579, 1, 1376579, 'InNOxConcentratSCR1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11801', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376580, 1, 1376580, 'OutNOxConcentratSCR1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11801', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376581, 1, 1376581, 'Power take offSpeed', 1, NULL, NULL, NULL, 16, 1, 0, 0, '1', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376582, 1, 1376582, 'PostAstSClnsSubModStatus', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376583, 1, 1376583, 'PostAstSClnsType', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376584, 1, 1376584, 'PreviousIAPIStatus', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376585, 1, 1376585, 'SCR1CatContainrTyp', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376586, 1, 1376586, 'SCR2CatContainrTyp', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376587, 1, 1376587, 'SCRCatContnrTyp', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376588, 1, 1376588, 'ReferenceTorque Percent', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376589, 1, 1376589, 'SoftwarePartNumber', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376590, 1, 1376590, 'SourceAddress', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376591, 1, 1376591, 'StpTestSeqStatus', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376592, 1, 1376592, 'StepTestSeqTstNum1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376593, 1, 1376593, 'StepTestSeqTstNum2', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376594, 1, 1376594, 'StepTestSeqTstPntID1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376595, 1, 1376595, 'StepTestSeqTstPntID2', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376596, 1, 1376596, 'SystemNumber', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376597, 1, 1376597, 'TestResultsAcceptable', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376598, 1, 1376598, 'TestResultsQuestionable', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376599, 1, 1376599, 'ThrottleActuator2DesiredDutyRatio', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376600, 1, 1376600, 'ThrottleActuator2ActualDutyRatio', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376601, 1, 1376601, 'VIN_ReadRequestSupport', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1376602, 1, 1376602, 'VehicleHlth_OFDetrmntCntr', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
-- The aftertreatment system out NOx sensor test (159): its status (a TestStatus number: 0 inactive,
-- 1 active, 3 engine speed detected, 2 and 4-8 a sensor failure, 9 passed, 99 initiated), its results
-- and the monitored outlet NOx sensor values (the outlet NOx and corrected NOx are 047's, the ECM
-- code, serial number, engine run time and distance of its report 095's), and the test operation
-- (201, named by the code, known to the ECM by the test's name), which takes the test state
-- (16788037: 0 start, 1 stop).
INSERT INTO Parameters VALUES (16828156, 1, 16828156, 'AFT_SYSTEM_OUT_NOX_SENSOR_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16828164, 1, 16828164, 'AFT_SONOX_ACCURACY', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16828167, 1, 16828167, 'AFT_SONOX_O2_ACCURACY', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834042, 1, 16834042, 'AFT_OUTLET_NSST_NOX_VALUE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11801', 0, 3000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834043, 1, 16834043, 'AFT_OUTLET_NSST_O2_VALUE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834044, 1, 16834044, 'AFT_OUTLET_NSST_DEW_POINT', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834045, 1, 16834045, 'AFT_OUTLET_NOX_UNSTABLE_VALUE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11801', 0, 3000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834046, 1, 16834046, 'AFT_OUTLET_O2_UNSTABLE_VALUE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834047, 1, 16834047, 'AFT_OUTLET_NOX_UNSTABLE_TIME', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834048, 1, 16834048, 'AFT_OUTLET_O2_UNSTABLE_TIME', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834049, 1, 16834049, 'AFT_OUTLET_NOX_HEATER_AUTOMODE_DROP_COUNT', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834050, 1, 16834050, 'AFT_OUTLET_NOX_HEATER_AUTOMODE_REACHED', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834051, 1, 16834051, 'AFT_OUTLET_NOX_HEATER_PREHEAT_PERCENTAGE_TIME', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834052, 1, 16834052, 'AFT_OUTLET_NOX_HEATER_PREHEAT_TIME', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834053, 1, 16834053, 'AFT_OUTLET_NOX_HEATER_POWER_REACHED', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834054, 1, 16834054, 'AFT_OUTLET_NOX_SENSOR_O2_POSITIVE_TOLERANCE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834055, 1, 16834055, 'AFT_OUTLET_NOX_SENSOR_O2_NEGATIVE_TOLERANCE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16820176, 1, 16820176, 'AFT_OUTLET_NOX_READING_STABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16820177, 1, 16820177, 'AFT_OUTLET_DEW_POINT', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16825614, 1, 16825614, 'AFT_OUTLET_O2', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834032, 1, 16834032, 'AFT_DATALINK_OUTLET_NOX_SENSOR_TEMPERATURE_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 3, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834033, 1, 16834033, 'AFT_DATALINK_OUTLET_NOX_HEATER_CONTROL', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 3, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834034, 1, 16834034, 'AFT_DATALINK_OUTLET_NOX_HEATER_FMI', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 31, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834035, 1, 16834035, 'AFT_DATALINK_OUTLET_NOX_VALUE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11801', 0, 3000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834036, 1, 16834036, 'AFT_DATALINK_OUTLET_NOX_FMI', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 31, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834037, 1, 16834037, 'AFT_DATALINK_OUTLET_NOX_READ_STABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834038, 1, 16834038, 'AFT_DATALINK_OUTLET_NOX_VOLTAGE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '9895938', 0, 32000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834039, 1, 16834039, 'AFT_DATALINK_OUTLET_O2_FMI', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 31, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834040, 1, 16834040, 'AFT_DATALINK_OUTLET_O2_READ_STABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834041, 1, 16834041, 'AFT_DATALINK_OUTLET_NOX_POWER_IN_RANGE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (201, 1, 201, 'AFT_SYSTEM_OUT_NOX_SENSOR_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The AFT DEF doser air valve override test (022): its status (a TestStatus number: 0 inactive,
-- 1 active, 2 priming, 3 dosing, 4 purging, 8 prohibited with the engine running, 9 aborted as the
-- engine stopped, 10 air valve fault, 14 complete, 15 waiting for the engine to run), the valve
-- mode (0 opened, 1 closed, 2 partially opened) and the test timer (s); the test operation
-- (0x00220001, known to the ECM by the test's name) takes the test state (16788037: 0 start,
-- 1 stop) and the valve mode. The part names no ids: they carry the test's name. The DEF pressure
-- (16808328) and the engine speed (16782467) it monitors are 112's and 016's.
INSERT INTO Parameters VALUES (2228226, 1, 2228226, 'AFT_DEF_DOSER_AIR_VALVE_OVERRIDE_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2228227, 1, 2228227, 'AFT_DEF_DOSER_AIR_VALVE_OVERRIDE_TEST_MODE', 3, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 2, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2228228, 1, 2228228, 'AFT_DEF_DOSER_AIR_VALVE_OVERRIDE_TEST_TIMER', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2228225, 1, 2228225, 'AFT_DEF_DOSER_AIR_VALVE_OVERRIDE_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The AFT DPF deep clean regeneration test (119): its enable (1 enabled) and status (0 inactive, 1
-- active, 2 complete, 3-16 a condition that prohibits it) and its operation (117, known to the ECM
-- by the test's name, as the code names none), which takes the test state (16788037: 0 start, 1 stop).
INSERT INTO Parameters VALUES (16825933, 1, 16825933, 'AFT_DPF_DEEP_CLEAN_REGEN_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16825934, 1, 16825934, 'AFT_DPF_DEEP_CLEAN_REGEN_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (117, 1, 117, 'AFT_DPF_DEEP_CLEAN_REGENERATION_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The DEF doser pump override test (023), a TIS test a dosing valve (leg 1 doser 1, leg 2 doser 1;
-- 023_Torlalor/data/DEFDoserPumpOverrideTest_ParamInfo.xml): its enable (1 enabled), status (a
-- DEFDoserPumpOverrideTestStatus number: 0 inactive, 1 active ...), timer (s), dosing rate (mL/h)
-- and dosing volume (mL); the DEF pressure (16808328) is 112's. The test's operation (known to the
-- ECM by the test's name, as the code names none) takes the test state (16788037: 0 start, 1 stop),
-- the leg (16827124, 040's) and the doser (16827125).
INSERT INTO Parameters VALUES (2293761, 1, 2293761, 'DEF_DOSER_PUMP_OVERRIDE_1_1_ACTIVE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2293762, 1, 2293762, 'DEF_DOSER_PUMP_OVERRIDE_1_1_TIMER', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2293763, 1, 2293763, 'DEF_DOSER_PUMP_OVERRIDE_1_1_DOSING_RATE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '2301', 0, 10000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2293764, 1, 2293764, 'DEF_DOSER_PUMP_OVERRIDE_1_1_DOSING_VOLUME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '2302', 0, 100000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2293765, 1, 2293765, 'DEF_DOSER_PUMP_OVERRIDE_1_1_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2293777, 1, 2293777, 'DEF_DOSER_PUMP_OVERRIDE_2_1_ACTIVE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2293778, 1, 2293778, 'DEF_DOSER_PUMP_OVERRIDE_2_1_TIMER', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2293779, 1, 2293779, 'DEF_DOSER_PUMP_OVERRIDE_2_1_DOSING_RATE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '2301', 0, 10000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2293780, 1, 2293780, 'DEF_DOSER_PUMP_OVERRIDE_2_1_DOSING_VOLUME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '2302', 0, 100000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2293781, 1, 2293781, 'DEF_DOSER_PUMP_OVERRIDE_2_1_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827125, 1, 16827125, 'DEF_DOSER_NUMBER', 3, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 2, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2293824, 1, 2293824, 'DEF_DOSER_PUMP_OVERRIDE_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The aftertreatment hydrocarbon doser system test (144): its status (a TestStatusEnum number:
-- 0 inactive, 1 active, 2 failed, 3 passed, 4 active ECM faults, 6 engine not running) and its
-- operation (0x01440002, known to the ECM by the test's name), which takes the test state
-- (16788037: 0 start, 1 stop). The part names no ids: they carry the test's name, in its range
-- 0x0144nnnn.
INSERT INTO Parameters VALUES (21233665, 1, 21233665, 'AFT_HYDROCARBON_DOSER_SYSTEM_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (21233666, 1, 21233666, 'AFT_HYDROCARBON_DOSER_SYSTEM_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The HPCR fuel pump performance test (009): its status (a TestStatus number: 0 not running,
-- 1 running, 29 active - engage the starter, 21 passed, 22 failed, others why it stopped), its log
-- (the fuel supply pressure, kPa, and each pumping element's delivery, %), its two raw data logs
-- (the ECM's counts) and its operation (0x00090002, known to the ECM by the test's name), which
-- takes the test state (16788037: 0 start, 1 stop). The part names no ids: they carry the test's
-- name, in its range 0x0009nnnn.
INSERT INTO Parameters VALUES (589825, 1, 589825, 'HPCR_FUEL_PUMP_PERF_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (589826, 1, 589826, 'HPCR_FUEL_PUMP_PERFORMANCE_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (590081, 1, 590081, 'HPCR_FUEL_PUMP_PERF_SUPPLY_PRESSURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 2000, 620, NULL, NULL, 0);
INSERT INTO Parameters VALUES (590082, 1, 590082, 'HPCR_FUEL_PUMP_PERF_PUMPING_ELEMENT_1', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 98, NULL, NULL, 0);
INSERT INTO Parameters VALUES (590083, 1, 590083, 'HPCR_FUEL_PUMP_PERF_PUMPING_ELEMENT_2', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 97, NULL, NULL, 0);
INSERT INTO Parameters VALUES (590084, 1, 590084, 'HPCR_FUEL_PUMP_PERF_PUMPING_ELEMENT_3', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 99, NULL, NULL, 0);
INSERT INTO Parameters VALUES (590085, 1, 590085, 'HPCR_FUEL_PUMP_PERF_PUMPING_ELEMENT_4', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 96, NULL, NULL, 0);
INSERT INTO Parameters VALUES (590086, 1, 590086, 'HPCR_FUEL_PUMP_PERF_PUMPING_ELEMENT_5', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 98, NULL, NULL, 0);
INSERT INTO Parameters VALUES (590337, 1, 590337, 'HPCR_FUEL_PUMP_PERF_RAW_DATA1_1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 1520, NULL, NULL, 0);
INSERT INTO Parameters VALUES (590338, 1, 590338, 'HPCR_FUEL_PUMP_PERF_RAW_DATA1_2', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 1498, NULL, NULL, 0);
INSERT INTO Parameters VALUES (590339, 1, 590339, 'HPCR_FUEL_PUMP_PERF_RAW_DATA1_3', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 1533, NULL, NULL, 0);
INSERT INTO Parameters VALUES (590340, 1, 590340, 'HPCR_FUEL_PUMP_PERF_RAW_DATA1_4', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 1510, NULL, NULL, 0);
INSERT INTO Parameters VALUES (590341, 1, 590341, 'HPCR_FUEL_PUMP_PERF_RAW_DATA1_5', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 1527, NULL, NULL, 0);
INSERT INTO Parameters VALUES (590593, 1, 590593, 'HPCR_FUEL_PUMP_PERF_RAW_DATA2_1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 212, NULL, NULL, 0);
INSERT INTO Parameters VALUES (590594, 1, 590594, 'HPCR_FUEL_PUMP_PERF_RAW_DATA2_2', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 208, NULL, NULL, 0);
INSERT INTO Parameters VALUES (590595, 1, 590595, 'HPCR_FUEL_PUMP_PERF_RAW_DATA2_3', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 215, NULL, NULL, 0);
INSERT INTO Parameters VALUES (590596, 1, 590596, 'HPCR_FUEL_PUMP_PERF_RAW_DATA2_4', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 210, NULL, NULL, 0);
INSERT INTO Parameters VALUES (590597, 1, 590597, 'HPCR_FUEL_PUMP_PERF_RAW_DATA2_5', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 209, NULL, NULL, 0);
-- The aftertreatment particulate sensor regeneration (125): its status (a ParticulateSensorRegenStatus
-- number: 0 inactive, 1 active, 2 engine stopped ... 6 low exhaust temperature) and its operation
-- (0x01250003, known to the ECM by its name), which takes no argument. The part names no ids:
-- they take the part's own and carry the feature's name. The engine speed, exhaust flow rate and
-- DOC intake temperature it monitors are 118's.
INSERT INTO Parameters VALUES (19202049, 1, 19202049, 'AFT_PM_SENSOR_REGEN_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19202051, 1, 19202051, 'AFT_PM_SENSOR_REGEN', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The aftertreatment particulate-matter sensor regeneration II (149): its status (a FeatureStatus
-- number: 0 inactive, 1 active, 2 engine stopped, 6/10 exhaust temperature low/high, 21 passed ...),
-- the idle warm-up time (s) it monitors and its operation (0x01490004, known to the ECM by its
-- name), which takes the test state (16788037: 0 start, 1 stop). The part names no ids: they take
-- the part's own and carry the feature's (and the monitored parameter's) name.
INSERT INTO Parameters VALUES (21561345, 1, 21561345, 'AFT_PM_SENSOR_REGEN_II_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (21561347, 1, 21561347, 'ECM_IDLE_WARMUP_TIME_2_INT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (21561348, 1, 21561348, 'AFT_PM_SENSOR_REGEN_II', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The HPCR injector setup (041): the ECM's injector code state (0 no injector codes, 1 7-digit, 2
-- 9-digit codes) and the barcode (trim code) of each injector, by bank and position (the sample
-- ECM is a V6: positions 1-3 of each bank; the feature reads positions 1-8 where the metadata has
-- them). The feature 0x00410000 holds the barcodes, so an image's printout gives them. The part
-- names no ids: they take its range 0x0041nnnn and carry the feature's name.
INSERT INTO Parameters VALUES (4259841, 1, 4259841, 'HPCR_INJECTOR_CODE_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 2, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4259857, 1, 4259857, 'HPCR_INJECTOR_CODE_BANK1_1', 3, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 999999999, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4259858, 1, 4259858, 'HPCR_INJECTOR_CODE_BANK1_2', 3, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 999999999, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4259859, 1, 4259859, 'HPCR_INJECTOR_CODE_BANK1_3', 3, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 999999999, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4259873, 1, 4259873, 'HPCR_INJECTOR_CODE_BANK2_1', 3, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 999999999, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4259874, 1, 4259874, 'HPCR_INJECTOR_CODE_BANK2_2', 3, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 999999999, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4259875, 1, 4259875, 'HPCR_INJECTOR_CODE_BANK2_3', 3, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 999999999, 0, NULL, NULL, 0);
INSERT INTO Features VALUES (4259840, 'HPCR Injector Setup', 4, 1);
INSERT INTO SubFeatures VALUES (4259840, 4259840, 'Injector Barcodes');
INSERT INTO SubFeatureParameters VALUES (4259840, 4259857);
INSERT INTO SubFeatureParameters VALUES (4259840, 4259858);
INSERT INTO SubFeatureParameters VALUES (4259840, 4259859);
INSERT INTO SubFeatureParameters VALUES (4259840, 4259873);
INSERT INTO SubFeatureParameters VALUES (4259840, 4259874);
INSERT INTO SubFeatureParameters VALUES (4259840, 4259875);
-- The AFT particulate matter sensor regeneration test (098): its enable and user-selective tokens
-- (1 enabled), its status (the test's TestStatus codes), the sensor regeneration (1 while it runs)
-- and the test operation (161, known to the ECM by the test's name, as the code names none), which
-- takes the test state (16788037: 0 start, 1 stop). The part names the ids, not the names.
INSERT INTO Parameters VALUES (16827152, 1, 16827152, 'AFT_CBP_MATTER_SENSOR_REGEN_TEST_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827153, 1, 16827153, 'AFT_CBP_MATTER_SENSOR_REGEN_USER_SELECTIVE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827154, 1, 16827154, 'AFT_CBP_MATTER_SENSOR_REGEN_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827155, 1, 16827155, 'AFT_CBP_MATTER_SENSOR_REGEN', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (161, 1, 161, 'AFT_CBP_MATTER_SENSOR_REGEN_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The HPFS (high priority fan) actuator override test (049): its enable token (1 enabled), the
-- override status (0 inactive, 1 active, 2 engine speed too high), the fan speed and the override
-- operation (0x00490006, known to the ECM by the test's name), which takes the test state
-- (16788037: 0 start or a new power mode, 1 stop) and the power mode the fan is commanded with
-- (4784132, an enumeration: 0 off, 1 low, 2 medium, 3 high, defined by the configuration alone,
-- 148_ConfigMetadataCaching/data/Sample.pcfg). The part names no ids: they take the part's own and
-- carry the test's name.
INSERT INTO Parameters VALUES (4784129, 1, 4784129, 'HPFS_ACTUATOR_OVERRIDE_TEST_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4784130, 1, 4784130, 'HPFS_ACTUATOR_OVERRIDE_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4784133, 1, 4784133, 'HIGH_PRIORITY_FAN_SPEED', 1, NULL, NULL, NULL, 16, 1, 0, 0, '1', 0, 3000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4784134, 1, 4784134, 'HPFS_ACTUATOR_OVERRIDE_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The aftertreatment SCD test (122): its operation (19005442, known to the ECM by the test's name),
-- which takes the test state (16788037: 0 start, 1 stop). Its status (19005441, 0x01220001:
-- inactive, recording, complete) is an enumeration, defined by the configuration alone
-- (148_ConfigMetadataCaching/data/Sample.pcfg). The part names no ids: these are in its range.
INSERT INTO Parameters VALUES (19005442, 1, 19005442, 'AFT_SCD_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The AFT DOC efficiency history (127): the ECM's DOC efficiency log, array 0x0127 (its table
-- 0x0127), one record a row of two elements: the ECM run time (s) and the DOC efficiency
-- calculation value. The part names no ids: the log takes the part's range 0x0127nnnn.
INSERT INTO Parameters VALUES (19333121, 1, 19333121, 'AFT_DOCD_EFFICIENCY_LOG_1_ECM_RUN_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19333122, 1, 19333122, 'AFT_DOCD_EFFICIENCY_LOG_1_CAL_VALUE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19333123, 1, 19333123, 'AFT_DOCD_EFFICIENCY_LOG_2_ECM_RUN_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19333124, 1, 19333124, 'AFT_DOCD_EFFICIENCY_LOG_2_CAL_VALUE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19333125, 1, 19333125, 'AFT_DOCD_EFFICIENCY_LOG_3_ECM_RUN_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19333126, 1, 19333126, 'AFT_DOCD_EFFICIENCY_LOG_3_CAL_VALUE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19333127, 1, 19333127, 'AFT_DOCD_EFFICIENCY_LOG_4_ECM_RUN_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19333128, 1, 19333128, 'AFT_DOCD_EFFICIENCY_LOG_4_CAL_VALUE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
-- The aftertreatment engine-out NOx sensor test (039): its status (ATDGRPNOXTSTSTATUS, 16827782, a
-- TestStatus number), the exhaust temperature sensor status it polls (0x00390001) and the NOx
-- test's ignition-state monitor (0x00390002, an enumeration of the configuration: monitoring
-- disabled / enabled), which the model reads by these names; the engine-out NOx and O2 accuracy
-- (%) and the intake O2 (%) of its monitor grid (the intake NOx are 118's and 047's); and the test
-- operation (200, named by the code, known to the ECM by the test's name), which takes the test
-- state (16788037: 0 start, 1 stop). The engine details of its log are 095's.
INSERT INTO Parameters VALUES (16827782, 1, 16827782, 'ATDGRPNOXTSTSTATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3735553, 1, 3735553, 'ATDEXHATTMPSENSORSTSTATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3735554, 1, 3735554, 'ATDGRPNOXTSTIGNSTSTATUSMON', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827810, 1, 16827810, 'AFT_ENGINE_OUT_NOX_ACCURACY', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16828061, 1, 16828061, 'AFT_ENGINE_OUT_NOX_O2_ACCURACY', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16820170, 1, 16820170, 'AFT_INTAKE_O2', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 25, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (200, 1, 200, 'AFT_ENGINE_OUT_NOX_SENSOR_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The HPCR rapid leak test (034): its status (a TestStatus number: 0 not running, 1 running, 2-20,
-- 30, 31 a condition that keeps it from running, 21 passed, 22 failed, 27 not converged, 29 engage
-- the starter, 32 engine speed too high, 37 target pressure not reached), the three monitors the
-- part names by the ids 1, 2 and 3 alone (so they carry the test's name; the ids 1-3 of this table
-- are taken, so their rows take the part's own), the two raw data values it logs while it runs
-- (named as the code names them) and its operation (293, known to the ECM by the test's name, as
-- the code names none), which takes the test state (16788037: 0 start, 1 stop).
INSERT INTO Parameters VALUES (16833210, 1, 16833210, 'HPCR_RAPID_LEAK_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3407889, 1, 1, 'HPCR_RAPID_LEAK_TEST_MONITOR_1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3407890, 1, 2, 'HPCR_RAPID_LEAK_TEST_MONITOR_2', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3407891, 1, 3, 'HPCR_RAPID_LEAK_TEST_MONITOR_3', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16833207, 1, 16833207, 'HPCR_FUEL_PUMP_PERFORMANCE_RAW_DATA_1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16833208, 1, 16833208, 'HPCR_FUEL_PUMP_PERFORMANCE_RAW_DATA_2', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (293, 1, 293, 'HPCR_RAPID_LEAK_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The engine fuel supply pump override test (071): its enable (1 enabled) and status (a TestStatus
-- number: 0 inactive, 1 active, 3 active fault, 6 engine speed detected), the fuel supply pressure
-- (kPa) and the override timer (s) it monitors, and its operation (0x00710003, known to the ECM by
-- the test's name), which takes the test state (16788037: 0 start, 1 stop). The part names no ids:
-- they carry the test's name, in its range 0x0071nnnn. The engine speed (16782467) it monitors is 016's.
INSERT INTO Parameters VALUES (7405569, 1, 7405569, 'ENGINE_FUEL_SUPPLY_PUMP_OVERRIDE_TEST_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7405570, 1, 7405570, 'ENGINE_FUEL_SUPPLY_PUMP_OVERRIDE_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7405572, 1, 7405572, 'ENGINE_FUEL_SUPPLY_PRESSURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7405573, 1, 7405573, 'ENGINE_FUEL_SUPPLY_PUMP_OVERRIDE_TIMER', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7405571, 1, 7405571, 'ENGINE_FUEL_SUPPLY_PUMP_OVERRIDE_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The fuel metering valve injector override test (117): its status (a TestStatus number: 0 inactive,
-- 1 active, 31/32/33 aborted for the engine, the fuel or the I2CM), the number of injectors, each
-- injector's state (1 normal, 2 tool override) and its operation (0x01170003, known to the ECM by the
-- test's name), which takes the test state (16788037: 0 start, 1 stop) and the injectors' states. The
-- part names no ids: they carry the test's name, in its range 0x0117nnnn.
INSERT INTO Parameters VALUES (18284545, 1, 18284545, 'FMV_INJECTOR_OVERRIDE_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (18284546, 1, 18284546, 'FMV_NUMBER_OF_INJECTORS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 16, 6, NULL, NULL, 0);
INSERT INTO Parameters VALUES (18284547, 1, 18284547, 'FUEL_METERING_VALVE_INJECTOR_OVERRIDE_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (18284561, 1, 18284561, 'FMV_INJECTOR_1_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 1, 2, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (18284562, 1, 18284562, 'FMV_INJECTOR_2_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 1, 2, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (18284563, 1, 18284563, 'FMV_INJECTOR_3_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 1, 2, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (18284564, 1, 18284564, 'FMV_INJECTOR_4_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 1, 2, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (18284565, 1, 18284565, 'FMV_INJECTOR_5_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 1, 2, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (18284566, 1, 18284566, 'FMV_INJECTOR_6_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 1, 2, 1, NULL, NULL, 0);
-- The engine priming pump override test (110): its enable and user-selectable tokens (1: the
-- application lets the test run), status (a TestStatus number: 0 inactive, 1 active, 2 engine speed
-- detected, 3 active fault, 13 battery voltage low), the parameters it monitors (fuel regulator
-- intake pressure in kPa, the pump's current feedback capability, current in A (unit 17825808),
-- duty cycle in %, state, test time remaining in s, commanded state, low battery voltage threshold
-- in mV), the pump's requested state (0 off, 1 on) and its operation 209 (known to the ECM by the
-- test's name), which takes the test state (16788037: 0 start, 1 stop) and the requested state.
INSERT INTO Parameters VALUES (16830527, 1, 16830527, 'ENGINE_PRIMING_PUMP_OVERRIDE_TEST_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16830397, 1, 16830397, 'ENGINE_PRIMING_PUMP_OVERRIDE_TEST_USER_SELECTABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16830511, 1, 16830511, 'ENGINE_PRIMING_PUMP_OVERRIDE_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16794132, 1, 16794132, 'FUEL_REGULATOR_INTAKE_PRESSURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16830396, 1, 16830396, 'ENGINE_PRIMING_PUMP_CURRENT_FEEDBACK_CAPABILITY', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16830494, 1, 16830494, 'ENGINE_PRIMING_PUMP_CURRENT', 1, NULL, NULL, NULL, 8, 1, 0, 0, '17825808', 0, 50, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16830509, 1, 16830509, 'ENGINE_PRIMING_PUMP_DUTY_CYCLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16830540, 1, 16830540, 'ENGINE_PRIMING_PUMP_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16830517, 1, 16830517, 'ENGINE_PRIMING_PUMP_TEST_TIME_REMAINING', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16830538, 1, 16830538, 'ENGINE_PRIMING_PUMP_COMMANDED_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16830539, 1, 16830539, 'ENGINE_PRIMING_PUMP_TEST_LOW_BATTERY_VOLTAGE_THRESHOLD', 1, NULL, NULL, NULL, 16, 1, 0, 0, '9895938', 0, 32000, 11500, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16830541, 1, 16830541, 'ENGINE_PRIMING_PUMP_STATE_REQUESTED', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (209, 1, 209, 'ENGINE_PRIMING_PUMP_OVERRIDE_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The fuel injector reset (058): the capability word of the reset feature (bit 12 set: supported;
-- read by its name, in the part's range 0x0058nnnn as the code names no id), the number of
-- cylinders, the reset's enable (1 arms it, then each injector's position; 0 names no injector), its
-- start/stop command (1 arm, 3 reset) and the operation response the reset asks for.
INSERT INTO Parameters VALUES (5767169, 1, 5767169, 'IFS:Features.16824632.Capability', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 4096, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16824632, 1, 16824632, 'INJECTOR_RESET_ENABLE', 3, NULL, NULL, NULL, 8, 1, 0, 0, '', 1, 255, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16788878, 1, 16788878, 'CYLINDER_CUTOUT_TEST_NUMBER_OF_CYLINDERS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 16, 6, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1040441, 1, 1040441, 'INJECTOR_RESET_START_STOP', 3, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 3, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1040454, 1, 1040454, 'INJECTOR_RESET_OPERATION_RESPONSE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
-- The fuel injector life reset (035): the number of injectors, the engine utilization (%), each
-- injector's runtime (h, unit 3473409) and life remaining (%), and the reset operation
-- (0x00350004, known to the ECM by the feature's name), which takes the engine utilization and the
-- fault code type (3473411, an enumeration: 0 disabled, 1 amber lamp, 2 red lamp, defined by the
-- configuration alone, 148_ConfigMetadataCaching/data/Sample.pcfg). The part names no ids: they
-- take its range 0x0035nnnn and carry the feature's name.
INSERT INTO Parameters VALUES (3473409, 1, 3473409, 'FUEL_INJECTOR_LIFE_NUMBER_OF_INJECTORS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 16, 6, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3473410, 1, 3473410, 'FUEL_INJECTOR_LIFE_ENGINE_UTILIZATION', 3, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 60, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3473412, 1, 3473412, 'FUEL_INJECTOR_LIFE_RESET', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3473425, 1, 3473425, 'FUEL_INJECTOR_1_RUNTIME', 3, NULL, NULL, NULL, 32, 1, 0, 0, '3473409', 0, 100000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3473426, 1, 3473426, 'FUEL_INJECTOR_2_RUNTIME', 3, NULL, NULL, NULL, 32, 1, 0, 0, '3473409', 0, 100000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3473427, 1, 3473427, 'FUEL_INJECTOR_3_RUNTIME', 3, NULL, NULL, NULL, 32, 1, 0, 0, '3473409', 0, 100000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3473428, 1, 3473428, 'FUEL_INJECTOR_4_RUNTIME', 3, NULL, NULL, NULL, 32, 1, 0, 0, '3473409', 0, 100000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3473429, 1, 3473429, 'FUEL_INJECTOR_5_RUNTIME', 3, NULL, NULL, NULL, 32, 1, 0, 0, '3473409', 0, 100000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3473430, 1, 3473430, 'FUEL_INJECTOR_6_RUNTIME', 3, NULL, NULL, NULL, 32, 1, 0, 0, '3473409', 0, 100000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3473441, 1, 3473441, 'FUEL_INJECTOR_1_LIFE_REMAINING', 3, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 100, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3473442, 1, 3473442, 'FUEL_INJECTOR_2_LIFE_REMAINING', 3, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 100, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3473443, 1, 3473443, 'FUEL_INJECTOR_3_LIFE_REMAINING', 3, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 100, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3473444, 1, 3473444, 'FUEL_INJECTOR_4_LIFE_REMAINING', 3, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 100, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3473445, 1, 3473445, 'FUEL_INJECTOR_5_LIFE_REMAINING', 3, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 100, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3473446, 1, 3473446, 'FUEL_INJECTOR_6_LIFE_REMAINING', 3, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 100, NULL, NULL, 0);
-- The fuel injector control reset (133): its reset operation (213, named by the code; known to the
-- ECM by the feature's name, as the code names none), which takes no argument.
INSERT INTO Parameters VALUES (213, 1, 213, 'FUEL_INJECTOR_CONTROL_RESET', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);

-- Battery pack isolation reset (107): the reset operation (0x01070001, known to the ECM by its
-- name), which takes no argument. The add-in names no id, so it carries the feature's name.
INSERT INTO Parameters VALUES (17235969, 1, 17235969, 'BATTERY_PACK_ISOLATION_RESET', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The single bank cutout test (002): its user-selectable and enable tokens (1 supported, enabled),
-- its status (the test's status numbers; 65533 an invalid application state), the bank cut out
-- (0 none, 1 bank A, 2 bank B), its max time (s), and the test operation (0x00020002, known to the
-- ECM by the test's name), which takes the test state (16788037: 0 start, 1 stop) and the target
-- bank (0x00020001: 1 bank A, 2 bank B). The part names neither the operation's id nor the bank
-- argument's: both are sample ids of its range.
INSERT INTO Parameters VALUES (16824480, 1, 16824480, 'SINGLE_BANK_CUTOUT_TEST_USER_SELECTABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16824478, 1, 16824478, 'SINGLE_BANK_CUTOUT_TEST_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16824489, 1, 16824489, 'SINGLE_BANK_CUTOUT_TEST_STATUS', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16824477, 1, 16824477, 'SINGLE_BANK_CUTOUT_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 2, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16824491, 1, 16824491, 'SINGLE_BANK_CUTOUT_MAX_TIME', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 1800, NULL, NULL, 0);
INSERT INTO Parameters VALUES (131073, 1, 131073, 'SINGLE_BANK_CUTOUT_TARGET_BANK', 3, NULL, NULL, NULL, 8, 1, 0, 0, '', 1, 2, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (131074, 1, 131074, 'SINGLE_BANK_CUTOUT_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The knock count reset (091): the enables of the knock count, knock derate and heavy knock derate
-- (HKD) count resets (1 enabled, 0 disabled), the cylinders of each bank (the counters the ECM keeps
-- and those of the application), the knock count of each cylinder (bank A 0x009101nn, bank B
-- 0x009102nn), the knock derate (%) of each bank, each bank's present and previous HKD counts and HDK
-- flag (left 0x0091002n, right 0x0091003n, written to reset a bank), and the knock count and knock
-- derate reset operations (0x00910041/2, known to the ECM by their names). The part names no ids:
-- they carry the feature's names, in its range 0x0091nnnn.
INSERT INTO Parameters VALUES (9502721, 1, 9502721, 'KNOCK_COUNT_RESET_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9502722, 1, 9502722, 'KNOCK_DERATE_RESET_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9502723, 1, 9502723, 'HEAVY_KNOCK_DERATE_COUNT_RESET_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9502724, 1, 9502724, 'KNOCK_BANK_A_CYLINDER_COUNT', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 16, 4, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9502725, 1, 9502725, 'KNOCK_BANK_B_CYLINDER_COUNT', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 16, 4, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9502726, 1, 9502726, 'APPLICATION_CYLINDER_COUNT_BANK_A', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 16, 4, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9502727, 1, 9502727, 'APPLICATION_CYLINDER_COUNT_BANK_B', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 16, 4, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9502977, 1, 9502977, 'KNOCK_COUNT_BANK_A_CYLINDER_1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9502978, 1, 9502978, 'KNOCK_COUNT_BANK_A_CYLINDER_2', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9502979, 1, 9502979, 'KNOCK_COUNT_BANK_A_CYLINDER_3', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9502980, 1, 9502980, 'KNOCK_COUNT_BANK_A_CYLINDER_4', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9503233, 1, 9503233, 'KNOCK_COUNT_BANK_B_CYLINDER_1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9503234, 1, 9503234, 'KNOCK_COUNT_BANK_B_CYLINDER_2', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9503235, 1, 9503235, 'KNOCK_COUNT_BANK_B_CYLINDER_3', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9503236, 1, 9503236, 'KNOCK_COUNT_BANK_B_CYLINDER_4', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9502737, 1, 9502737, 'KNOCK_DERATE_BANK_A', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9502738, 1, 9502738, 'KNOCK_DERATE_BANK_B', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9502753, 1, 9502753, 'HEAVY_KNOCK_DERATE_COUNT_PRESENT_LEFT', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9502754, 1, 9502754, 'HEAVY_KNOCK_DERATE_COUNT_PREVIOUS_LEFT', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9502755, 1, 9502755, 'HEAVY_KNOCK_DERATE_FLAG_LEFT', 3, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9502769, 1, 9502769, 'HEAVY_KNOCK_DERATE_COUNT_PRESENT_RIGHT', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9502770, 1, 9502770, 'HEAVY_KNOCK_DERATE_COUNT_PREVIOUS_RIGHT', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9502771, 1, 9502771, 'HEAVY_KNOCK_DERATE_FLAG_RIGHT', 3, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9502785, 1, 9502785, 'KNOCK_COUNT_RESET', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9502786, 1, 9502786, 'KNOCK_DERATE_RESET', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The fuel control valve test (135): its status (a TestStatusEnum number, an enumeration of the
-- configuration: 0 inactive, 1 active, 6 engine speed detected, 10 fault conditions, 21 pass, 22
-- fail), Battery Conservation (1 enabled), the fuel rail pressure (kPa) and the fuel control valve
-- duty cycle (%) it monitors, and its operation (0x01350002, known to the ECM by the test's name),
-- which takes the test state (16788037: 0 start, 1 stop). The part names no ids: they carry the
-- test's name, in its range 0x0135nnnn. The engine speed (16782467) it monitors is 016's.
INSERT INTO Parameters VALUES (20250625, 1, 20250625, 'FUEL_CONTROL_VALVE_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20250629, 1, 20250629, 'BATTERY_CONSERVATION_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20250627, 1, 20250627, 'FUEL_RAIL_PRESSURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '11802', 0, 300000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20250628, 1, 20250628, 'FUEL_CONTROL_VALVE_DUTY_CYCLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20250626, 1, 20250626, 'FUEL_CONTROL_VALVE_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);

-- The cylinder bank cutout test (042): the bank selected for cutout (the cutout enable: 0 not
-- configured, 1 or 2 the bank), the cylinder cutout test status (a TestStatus number: 0 inactive,
-- 1 active), the deactivate cutout status (0 inactive, 1 active, 3 ECM faults), the mask override
-- status (0 inactive, 1 active, 2 machine interlock, 3 ECM faults, 7 no engine speed), the mask
-- override response (the cylinders cut out) and its operations 149 (thermal management
-- deactivate) and 150 (cylinder cutout mask override), named by the code and known to the ECM by
-- these names, which take the test state (16788037: 0 start, 1 stop) and the bank.
INSERT INTO Parameters VALUES (16826928, 1, 16826928, 'CYLINDER_CUTOUT_TEST_ENABLE', 3, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 2, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16826960, 1, 16826960, 'CYLINDER_CUTOUT_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16826977, 1, 16826977, 'CYLINDER_CUTOUT_DEACTIVATE_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16826978, 1, 16826978, 'CYLINDER_CUTOUT_MASK_OVERRIDE_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16826976, 1, 16826976, 'CYLINDER_CUTOUT_MASK_OVERRIDE_RESPONSE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (149, 1, 149, 'CYLINDER_CUTOUT_THERMAL_MANAGEMENT_DEACTIVATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (150, 1, 150, 'CYLINDER_CUTOUT_MASK_OVERRIDE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);

-- The exhaust throttle service hysteresis test (011): its status (a TestStatus number: 0 inactive,
-- 1 active, 2 passed, 3 failed, 4 error, 6-9 prohibited by coolant temperature, engine speed, battery
-- voltage or external J1939), the exhaust throttle position it monitors (%) and its operation
-- (0x00110002, known to the ECM by the test's name), which takes the test state (16788037: 0 start,
-- 1 stop). The part names no ids: they carry the test's name, in its range 0x0011nnnn.
INSERT INTO Parameters VALUES (1114113, 1, 1114113, 'EXHAUST_THROTTLE_HYST_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1114114, 1, 1114114, 'EXHAUST_THROTTLE_SERVICE_HYSTERESIS_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1114115, 1, 1114115, 'EXHAUST_THROTTLE_POSITION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
-- The exhaust throttle actuator test (136): its enable and user-selective tokens, its status (a
-- TestStatusEnum number), the exhaust air throttle's position and commanded position (%) and the
-- test operation (242, named by the code, known to the ECM by the test's name), which takes the
-- test state (16788037: 0 start, 1 stop); the K2 requests the code names no ids for, with their
-- parameters (sample only, the part's range 0x0136nnnn): the J1939 protocol mode and its mode, the
-- service port unlock, the precondition check, and their results; the test's result and start
-- answer, the test operation's outputs.
INSERT INTO Parameters VALUES (16831898, 1, 16831898, 'ETA_TEST_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16831869, 1, 16831869, 'ETA_TEST_USER_SELECTIVE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16831899, 1, 16831899, 'ETA_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16826136, 1, 16826136, 'EXHAUST_AIR_THROTTLE_POSITION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16826138, 1, 16826138, 'EXHAUST_AIR_THROTTLE_POSITION_COMMANDED', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (242, 1, 242, 'EXHAUST_THROTTLE_ACTUATOR_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20316161, 1, 20316161, 'ETA_PROTOCOL_MODE_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20316162, 1, 20316162, 'ETA_PROTOCOL_MODE_RESULT', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20316163, 1, 20316163, 'ETA_SERVICE_PORT_UNLOCK_RESULT', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20316164, 1, 20316164, 'ETA_PRECONDITION_RESULT', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20316165, 1, 20316165, 'ETA_TEST_RESULT', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20316166, 1, 20316166, 'ETA_TEST_START_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20316177, 1, 20316177, 'ETA_PROTOCOL_MODE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20316178, 1, 20316178, 'ETA_SERVICE_PORT_UNLOCK', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20316179, 1, 20316179, 'ETA_PRECONDITION_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The VGT2 hysteresis test (019): its status (a TestStatus number: 0 inactive, 1 active, 2 passed,
-- 3 failed, 4 error, 5-9 prohibited), the VGT2 actuator position commanded and measured (%) it
-- monitors, and its operation (0x00190002, known to the ECM by the test's name), which takes the
-- test state (16788037: 0 start, 1 stop). The part names no ids: they carry the test's name, in its
-- range 0x0019nnnn. The engine speed (16782467) it monitors is 016's.
INSERT INTO Parameters VALUES (1638401, 1, 1638401, 'VGT2_HYSTERESIS_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1638404, 1, 1638404, 'VGT2_ACTUATOR_POSITION_COMMANDED', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1638405, 1, 1638405, 'VGT2_ACTUATOR_POSITION_MEASURED', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1638402, 1, 1638402, 'VGT2_HYSTERESIS_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);

-- The EGR delta pressure auto-zero test (092): its status (a TestStatus number: 0 inactive, 1 active,
-- 6 engine speed detected, 10 fault conditions detected, 21 passed, 22 failed), the EGR delta
-- pressure it monitors (kPa) and its operation (0x00920002, known to the ECM by the test's name),
-- which takes the test state (16788037: 0 start, 1 stop). The part names no ids: they carry the
-- test's name, in its range 0x0092nnnn. The engine speed (16782467) it monitors is 016's.
INSERT INTO Parameters VALUES (9568257, 1, 9568257, 'EGR_DELTA_PRESSURE_AUTO_ZERO_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9568258, 1, 9568258, 'EGR_DELTA_PRESSURE_AUTO_ZERO_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9568259, 1, 9568259, 'EGR_DELTA_PRESSURE_AUTO_ZERO_MEASURED', 1, NULL, NULL, NULL, 8, 1, 0, 0, '11802', -50, 50, 0, NULL, NULL, 0);
-- The fuel or timing system table reset (157): its enable and user-selectable tokens (1: the ECM
-- lets the user reset the table), the replacement type (5 the fuel table, 6 the timing table) and the
-- reset operation (91, known to the ECM by the feature's name), which takes the replacement type.
-- Its feature status (16826041: inactive, active, engine speed detected, vehicle speed detected,
-- component reset complete) is an enumeration, defined by the configuration alone
-- (148_ConfigMetadataCaching/data/Sample.pcfg).
INSERT INTO Parameters VALUES (16825060, 1, 16825060, 'FUEL_OR_TIMING_TABLE_RESET_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16825075, 1, 16825075, 'FUEL_OR_TIMING_TABLE_RESET_USER_SELECTABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16825802, 1, 16825802, 'FUEL_OR_TIMING_TABLE_REPLACEMENT_TYPE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 5, 6, 5, NULL, NULL, 0);
INSERT INTO Parameters VALUES (91, 1, 91, 'FUEL_OR_TIMING_SYSTEM_TABLE_RESET', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The VGT hysteresis test (132): its enable (1 enabled), its status (0 inactive, 1 active, 2 passed,
-- 3 failed, 4 error, 5-9 prohibited by the ECM, coolant temperature, engine speed, battery voltage or
-- datalink faults; 65533 an invalid application state) and its operation 75 (named by the code;
-- known to the ECM by the test's name), which takes the test state (16788037: 0 start, 1 stop).
INSERT INTO Parameters VALUES (16824378, 1, 16824378, 'VGT_HYSTERESIS_TEST_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16824380, 1, 16824380, 'VGT_HYSTERESIS_TEST_STATUS', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (75, 1, 75, 'VGT_HYSTERESIS_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The fuel injector life cycle monitor (082): the ECM's data acquisition rate (Hz), which the page
-- sets to 200 Hz, and module 30's information it reads as one group: the engine hours since the
-- injectors were fitted and their rated life (h), the life used and remaining (%), the life cycles
-- of injectors 1-4 and the life cycle limit (millions). The part names module 30 alone: the ids
-- take its range 0x0082nnnn, a module's parameter p being 0x0082MMpp (MM the module, 0x1E).
INSERT INTO Parameters VALUES (8519681, 1, 8519681, 'FUEL_INJECTOR_LIFE_CYCLE_DAQ_RATE', 3, NULL, NULL, NULL, 16, 1, 0, 0, '9895937', 0, 1000, 50, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8527361, 1, 8527361, 'FUEL_INJECTOR_LIFE_CYCLE_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '3473409', 0, 1000000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8527362, 1, 8527362, 'FUEL_INJECTOR_LIFE_CYCLE_RATED_LIFE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '3473409', 0, 1000000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8527363, 1, 8527363, 'FUEL_INJECTOR_LIFE_CYCLE_LIFE_USED', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8527364, 1, 8527364, 'FUEL_INJECTOR_LIFE_CYCLE_LIFE_REMAINING', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8527365, 1, 8527365, 'FUEL_INJECTOR_LIFE_CYCLE_INJECTOR_1_CYCLES', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 100000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8527366, 1, 8527366, 'FUEL_INJECTOR_LIFE_CYCLE_INJECTOR_2_CYCLES', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 100000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8527367, 1, 8527367, 'FUEL_INJECTOR_LIFE_CYCLE_INJECTOR_3_CYCLES', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 100000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8527368, 1, 8527368, 'FUEL_INJECTOR_LIFE_CYCLE_INJECTOR_4_CYCLES', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 100000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8527369, 1, 8527369, 'FUEL_INJECTOR_LIFE_CYCLE_LIMIT', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 100000, 0, NULL, NULL, 0);
-- The turbocharger actuator compatibility feature (067): the actuator type the ECM detects and the
-- actuator's position (%), which it monitors, and the calibration list it reads (the calibrated
-- actuator type and the compatibility check enable). Whether the ECM blocks the actuator's rotation
-- (0x00670001: not blocked, blocked) is an enumeration, defined by the configuration alone. The part
-- names no ids: these are in its range 0x0067nnnn.
INSERT INTO Parameters VALUES (6750210, 1, 6750210, 'TURBOCHARGER_ACTUATOR_TYPE_DETECTED', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6750211, 1, 6750211, 'TURBOCHARGER_ACTUATOR_POSITION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6750212, 1, 6750212, 'TURBOCHARGER_ACTUATOR_TYPE_CALIBRATED', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6750213, 1, 6750213, 'TCA_COMPATIBILITY_CHECK_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);

-- The exhaust throttle auto-zero test (010): its status (a TestStatus number: 0 inactive, 1 active,
-- 6 engine speed detected, 10 fault conditions detected, 13 battery voltage low, 21 passed, 22
-- failed), the battery voltage it monitors (mV) and its operation (0x00100002, known to the ECM by
-- the test's name), which takes the test state (16788037: 0 start, 1 stop). The part names no ids:
-- they carry the test's name, in its range 0x0010nnnn. The engine speed (16782467) and exhaust
-- throttle position (1114115) it monitors are 016's and 011's.
INSERT INTO Parameters VALUES (1048577, 1, 1048577, 'EXHAUST_THROTTLE_AUTO_ZERO_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1048578, 1, 1048578, 'EXHAUST_THROTTLE_AUTO_ZERO_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1048579, 1, 1048579, 'EXHAUST_THROTTLE_AUTO_ZERO_BATTERY_VOLTAGE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '9895938', 0, 32000, 0, NULL, NULL, 0);

-- The intake throttle actuator test (066): its status (a TestStatusEnum number: 0 inactive, 1 active,
-- 6 engine speed detected, 10 fault conditions detected, 13 battery voltage low, 21 passed, 22-24
-- response-time, overshoot or stability failure), the intake throttle position (%) and battery
-- voltage (mV) it monitors and its operation (0x00660002, known to the ECM by the test's name), which
-- takes the test state (16788037: 0 start, 1 stop). The part names no ids: they carry the test's
-- name, in its range 0x0066nnnn. The engine speed (16782467) it monitors is 016's.
INSERT INTO Parameters VALUES (6684673, 1, 6684673, 'INTAKE_THROTTLE_ACTUATOR_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6684674, 1, 6684674, 'INTAKE_THROTTLE_ACTUATOR_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6684675, 1, 6684675, 'INTAKE_THROTTLE_POSITION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6684676, 1, 6684676, 'INTAKE_THROTTLE_ACTUATOR_BATTERY_VOLTAGE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '9895938', 0, 32000, 0, NULL, NULL, 0);

-- The charge throttle actuator test (029): its status (a TestStatus number: 0 inactive, 1 active,
-- 6 engine speed detected, 10 fault conditions detected, 21 passed, 22 failed), the charge
-- throttle's commanded and measured positions it monitors (%) and its operation (0x00290002, known
-- to the ECM by the test's name), which takes the test state (16788037: 0 start, 1 stop). The part
-- names no ids: they carry the test's name, in its range 0x0029nnnn. The engine speed (16782467)
-- it monitors is 016's, the Battery Conservation (20250629) it checks 135's.
INSERT INTO Parameters VALUES (2686977, 1, 2686977, 'CHARGE_THROTTLE_ACTUATOR_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2686978, 1, 2686978, 'CHARGE_THROTTLE_ACTUATOR_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2686979, 1, 2686979, 'CHARGE_THROTTLE_COMMANDED_POSITION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2686981, 1, 2686981, 'CHARGE_THROTTLE_POSITION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
-- The external throttle actuator install/calibrate test (072): its status (16827830: 0 inactive,
-- 1 active, 2 install complete, 3 fail, 4 ECM prohibited, 5 calibration complete, 6 install
-- required), its test mode (16827833: 0 install, 1 calibrate) and its operation 195 (named by the
-- code; known to the ECM by the test's name), which takes the test state (16788037: 0 start,
-- 1 stop) and the mode.
INSERT INTO Parameters VALUES (16827830, 1, 16827830, 'EXT_THROTTLE_ACTUATOR_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827833, 1, 16827833, 'EXT_THROTTLE_ACTUATOR_TEST_MODE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (195, 1, 195, 'EXT_THROTTLE_ACTUATOR_INSTALL_CALIBRATE_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The wastegate control valve override test (158, JALNOTEC): its status (a TestStatus number: 0
-- inactive, 1 active, 2-4 prohibited by a fault code, the battery status or engine speed, 21 passed,
-- 22-24 response, function or both failed), its operation (0x01580002, known to the ECM by the
-- test's name), which takes the test state (16788037: 0 start, 1 stop), the wastegate control valve
-- position it monitors (%) and the ECM's fault list (a fault code, 0 none, its count and whether it
-- is active). The part names no ids: they carry the test's name, in its range 0x0158nnnn.
INSERT INTO Parameters VALUES (22544385, 1, 22544385, 'WASTEGATE_CONTROL_VALVE_OVERRIDE_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (22544386, 1, 22544386, 'WASTEGATE_CONTROL_VALVE_OVERRIDE_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (22544387, 1, 22544387, 'WASTEGATE_CONTROL_VALVE_POSITION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (22544388, 1, 22544388, 'WASTEGATE_CONTROL_VALVE_FAULT_CODE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (22544389, 1, 22544389, 'WASTEGATE_CONTROL_VALVE_FAULT_COUNT', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (22544390, 1, 22544390, 'WASTEGATE_CONTROL_VALVE_FAULT_ACTIVE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The compressor bypass valve test (129): its status (a TestStatus number: 0 inactive, 1 active,
-- 6 engine speed detected, 10 fault conditions detected, 21 passed, 22 failed), the valve's position
-- (%) and the compressor outlet pressure (kPa) it monitors and its operation (0x01290002, known to
-- the ECM by the test's name), which takes the test state (16788037: 0 start, 1 stop). The part
-- names no ids: they carry the test's name, in its range 0x0129nnnn. The engine speed (16782467) it
-- monitors is 016's, Battery Conservation (20250629) 135's.
INSERT INTO Parameters VALUES (19464193, 1, 19464193, 'COMPRESSOR_BYPASS_VALVE_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19464194, 1, 19464194, 'COMPRESSOR_BYPASS_VALVE_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19464195, 1, 19464195, 'COMPRESSOR_BYPASS_VALVE_POSITION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19464196, 1, 19464196, 'COMPRESSOR_OUTLET_PRESSURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 500, 0, NULL, NULL, 0);

-- The VGT2 electronic actuator install and calibration (054): its status (16832995, a TestStatus
-- number: 0 inactive, 1 active, 2 installation complete, 3 failed, 4 ECM prohibits, 5 calibration
-- complete, 6 installation required), the procedures the ECM supports (16832998: -1 none, 0 install,
-- 1 calibrate, 2 both), the procedure the tool asks for (16832996: 0 install, 1 calibrate, 2 none:
-- the test's start) and the test operation (285, known to the ECM by the test's name, as the code
-- names the id only), which takes the test state (16788037: 0 start, 1 stop) and the procedure.
INSERT INTO Parameters VALUES (16832995, 1, 16832995, 'VGT2_IAC_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832996, 1, 16832996, 'VGT2_IAC_TOOL_OPTION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 2, 2, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832998, 1, 16832998, 'VGT2_IAC_SUPPORTED_TEST_MODE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', -1, 2, 2, NULL, NULL, 0);
INSERT INTO Parameters VALUES (285, 1, 285, 'VGT2_ELECTRONIC_ACTUATOR_INSTALL_CALIBRATION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);

-- The EGR valve actuator test (037): its status (a TestStatus number: 0 inactive, 1 active, 6 engine
-- speed detected, 10 fault conditions detected, 13 battery voltage low, 21 pass, 22 response,
-- 23 overshoot, 24 stability failed), the EGR valve position it monitors (%) and its operation
-- (0x00370002, known to the ECM by the test's name), which takes the test state (16788037: 0 start,
-- 1 stop). The part names no ids: they carry the test's name, in its range 0x0037nnnn. The engine
-- speed (16782467) it monitors is 016's.
INSERT INTO Parameters VALUES (3604481, 1, 3604481, 'EGR_VALVE_ACTUATOR_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3604482, 1, 3604482, 'EGR_VALVE_ACTUATOR_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3604483, 1, 3604483, 'EGR_VALVE_ACTUATOR_POSITION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
-- The compressor bypass valve override test (124): its status (a TestStatus number), the valve's
-- position as the ECM reports it and as the override commands it (ValvePosition numbers), the
-- valve's fault (code, count, active 1) and the override's operation (128, named by the code; known
-- to the ECM by the test's name), which takes the test state (16788037: 0 start, 1 stop) and the
-- commanded position. The part names no other ids: they are in its range 0x0124nnnn. The ambient
-- air temperature it monitors (16783439) is the ECM's.
INSERT INTO Parameters VALUES (19136513, 1, 19136513, 'COMPRESSOR_BYPASS_VALVE_OVERRIDE_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19136514, 1, 19136514, 'COMPRESSOR_BYPASS_VALVE_POSITION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 8, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19136515, 1, 19136515, 'COMPRESSOR_BYPASS_VALVE_POSITION_COMMAND', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 8, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19136516, 1, 19136516, 'COMPRESSOR_BYPASS_VALVE_FAULT_CODE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19136517, 1, 19136517, 'COMPRESSOR_BYPASS_VALVE_FAULT_COUNTS', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19136518, 1, 19136518, 'COMPRESSOR_BYPASS_VALVE_FAULT_ACTIVE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (128, 1, 128, 'COMPRESSOR_BYPASS_VALVE_OVERRIDE_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The alternator feedback monitor v2 (024): the alternator's readings it shows, by the ids the code
-- names (31 armature, 30 field, 32 calculated regulator and 33 battery voltage, V; 34 calculated and
-- 20 measured field current, A), and its OBD DTID counter reset (0x00240001, known to the ECM by the
-- feature's name), which takes the counters to clear (0x00240002: 0 all, 1 current, 2 deactivated).
INSERT INTO Parameters VALUES (31, 1, 31, 'ALTERNATOR_ARMATURE_VOLTAGE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 64, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (30, 1, 30, 'ALTERNATOR_FIELD_VOLTAGE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 64, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (32, 1, 32, 'ALTERNATOR_CALCULATED_REGULATOR_VOLTAGE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 64, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (33, 1, 33, 'ALTERNATOR_BATTERY_VOLTAGE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 64, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (34, 1, 34, 'ALTERNATOR_CALCULATED_FIELD_CURRENT', 1, NULL, NULL, NULL, 8, 1, 0, 0, '17825808', 0, 20, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20, 1, 20, 'ALTERNATOR_MEASURED_FIELD_CURRENT', 1, NULL, NULL, NULL, 8, 1, 0, 0, '17825808', 0, 20, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2359297, 1, 2359297, 'OBD_DTID_COUNTERS_RESET', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2359298, 1, 2359298, 'OBD_DTID_COUNTERS_SELECTION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 2, 0, NULL, NULL, 0);

-- The engine compression and air handling system test (076): its test enable, status (a TestStatus
-- number: 0 inactive, 1 active, 21 passed, 22 failed; an enumeration of the configuration), test log (0, else
-- a TestError number), the cylinders' compression values it monitors (CCV01-CCV20) and results it
-- reads (CVT01-CVT06, %), and its operation (185, known to the ECM by the test's name), which takes
-- the test state (16788037: 0 start, 1 stop). The code names the cylinders by name only: their ids
-- are in its range 0x0076nnnn. The number of cylinders (16788878) is 002's.
INSERT INTO Parameters VALUES (16827565, 1, 16827565, 'ECAHS_TEST_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827570, 1, 16827570, 'ECAHS_TEST_LOG', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (185, 1, 185, 'ENGINE_COMPRESSION_AND_AIR_HANDLING_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733249, 1, 7733249, 'CCV01', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733250, 1, 7733250, 'CCV02', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733251, 1, 7733251, 'CCV03', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733252, 1, 7733252, 'CCV04', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733253, 1, 7733253, 'CCV05', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733254, 1, 7733254, 'CCV06', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733255, 1, 7733255, 'CCV07', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733256, 1, 7733256, 'CCV08', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733257, 1, 7733257, 'CCV09', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733258, 1, 7733258, 'CCV10', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733259, 1, 7733259, 'CCV11', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733260, 1, 7733260, 'CCV12', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733261, 1, 7733261, 'CCV13', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733262, 1, 7733262, 'CCV14', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733263, 1, 7733263, 'CCV15', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733264, 1, 7733264, 'CCV16', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733265, 1, 7733265, 'CCV17', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733266, 1, 7733266, 'CCV18', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733267, 1, 7733267, 'CCV19', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733268, 1, 7733268, 'CCV20', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733269, 1, 7733269, 'CVT01', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733270, 1, 7733270, 'CVT02', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733271, 1, 7733271, 'CVT03', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733272, 1, 7733272, 'CVT04', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733273, 1, 7733273, 'CVT05', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7733274, 1, 7733274, 'CVT06', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);

-- The ignition system override test (059): the number of ignition coils (16834618), the coils
-- requested in ToolOverride (16834619, a bit a coil), the test's status (16834551, a TestStatus
-- number) and the test operation (343, known to the ECM by the test's name, as the code names the
-- id only), which takes the test state (16788037: 0 start, 1 stop) and the coils.
INSERT INTO Parameters VALUES (16834618, 1, 16834618, 'NUMBER_OF_IGNITION_COILS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 8, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834619, 1, 16834619, 'ISOT_STATE_REQUESTED', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16834551, 1, 16834551, 'IGNITION_SYSTEM_OVERRIDE_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (343, 1, 343, 'IGNITION_SYSTEM_OVERRIDE_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The cooling fans control test (065): the override's status (a TestStatus number: 0 inactive,
-- 1 active, 9 prohibited and 10 aborted by a low supply voltage), the modes of cooling fan set 1 and
-- set 2 (0 on, 1 off) and its operation (286, known to the ECM by the test's name), which takes the
-- test state (16788037: 0 start, 1 stop) and both modes; the ids are the code's.
INSERT INTO Parameters VALUES (16833087, 1, 16833087, 'COOLING_FANS_CONTROL_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16833088, 1, 16833088, 'COOLING_FAN_SET_1', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16833089, 1, 16833089, 'COOLING_FAN_SET_2', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (286, 1, 286, 'COOLING_FANS_CONTROL_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);

-- The fuel level override test (064): the override's status (a TestStatus number: 0 inactive,
-- 1 active, 2 complete), the manual fuel level the ECM holds and the fuel level it reports (%),
-- and the test operation (216, named by the code; known to the ECM by the test's name), which
-- takes the test state (16788037: 0 start, 1 stop) and the manual fuel level (16815870).
INSERT INTO Parameters VALUES (16815657, 1, 16815657, 'FUEL_LEVEL_OVERRIDE_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 2, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16815870, 1, 16815870, 'MANUAL_FUEL_LEVEL_PERCENTAGE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827660, 1, 16827660, 'FUEL_LEVEL_PERCENTAGE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (216, 1, 216, 'FUEL_LEVEL_OVERRIDE_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The starter intake air heater override test (104, JALNOTEC): its enable, status (a TestStatus
-- number), the heater command it takes (1 on, 2 off), the smart-starter control test timer it
-- monitors (s) and its operation 143 (known to the ECM by the test's name), which takes the test state (16788037: 0
-- start, 1 stop) and the command. The intake air heater relay state it monitors (16826791: 0 off,
-- 1 on) is defined by the configuration alone. The ids are the code's.
INSERT INTO Parameters VALUES (16826453, 1, 16826453, 'STARTER_IAH_OVERRIDE_TEST_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16826911, 1, 16826911, 'STARTER_IAH_OVERRIDE_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16826891, 1, 16826891, 'HEATER_ACTUATOR_TEST_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 2, 2, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16826913, 1, 16826913, 'SMART_STARTER_CONTROL_TEST_TIMER', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (143, 1, 143, 'STARTER_INTAKE_AIR_HEATER_OVERRIDE_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The engine prelube control (036): its lubrication status (0 not sufficiently lubricated,
-- 1 sufficiently lubricated, 3 not available), its status (0 inactive, 1 active, 2 prohibited: a
-- prelube active already, 3 ECM faults, 11 engine speed detected), the oil operational status
-- (10: operational), the oil warning (0 none, 1 low, 2 oil change) and its operation (0x00360005,
-- known to the ECM by the feature's name), which takes the test state (16788037: 0 start, 1 stop).
-- The part names no ids: they carry the feature's name, in its range 0x0036nnnn.
INSERT INTO Parameters VALUES (3538945, 1, 3538945, 'PRELUBE_LUBRICATION_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3538946, 1, 3538946, 'PRELUBE_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3538947, 1, 3538947, 'PRELUBE_OIL_OPERATIONAL_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3538948, 1, 3538948, 'PRELUBE_OIL_WARNING', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 2, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3538949, 1, 3538949, 'ENGINE_PRELUBE_CONTROL', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);

-- The torque-over-boost offset table test (057), ids named by the code: its monitors, adjustable
-- parameters, the offset table's pressures, methane percentages and offsets (15911-15936), their
-- maxima, the test's enable, AN_MNPEN, C_AFMNLD, the run location and the RAM-to-EEPROM command, and
-- the test's operation (the code's id 0, known to the ECM by the test's name; its row Id is the
-- part's 0x00570021, as 0 is no row id here).
INSERT INTO Parameters VALUES (101027, 1, 101027, 'TOB_ENGINE_SPEED', 1, NULL, NULL, NULL, 16, 1, 0, 0, '1', 0, 8000, 1500, NULL, NULL, 0);
INSERT INTO Parameters VALUES (199313, 1, 199313, 'TOB_KILOWATT_LOAD', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5701633', 0, 5000, 850, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1040525, 1, 1040525, 'TOB_INTAKE_MANIFOLD_PRESSURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 500, 180, NULL, NULL, 0);
INSERT INTO Parameters VALUES (101049, 1, 101049, 'SENSED_SUPPLY_GAS_METHANE_PERCENT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', 0, 100, 92, NULL, NULL, 0);
INSERT INTO Parameters VALUES (199324, 1, 199324, 'TORQUE_OVER_BOOST_COMPENSATION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', -100, 100, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15909, 1, 15909, 'TORQUE_OVER_BOOST_LOOP_GAIN', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 100, 10, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15910, 1, 15910, 'TORQUE_OVER_BOOST_MANUAL_OFFSET', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', -100, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (109154, 1, 109154, 'TORQUE_OVER_BOOST_COMPENSATION_UPPER_LIMIT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', -100, 100, 20, NULL, NULL, 0);
INSERT INTO Parameters VALUES (109155, 1, 109155, 'TORQUE_OVER_BOOST_COMPENSATION_LOWER_LIMIT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', -100, 100, -20, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15911, 1, 15911, 'TOB_INTAKE_MANIFOLD_PRESSURE_1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 500, 100, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15912, 1, 15912, 'TOB_INTAKE_MANIFOLD_PRESSURE_2', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 500, 125, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15913, 1, 15913, 'TOB_INTAKE_MANIFOLD_PRESSURE_3', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 500, 150, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15914, 1, 15914, 'TOB_INTAKE_MANIFOLD_PRESSURE_4', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 500, 175, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15915, 1, 15915, 'TOB_INTAKE_MANIFOLD_PRESSURE_5', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 500, 200, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15916, 1, 15916, 'TOB_INTAKE_MANIFOLD_PRESSURE_6', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 500, 225, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15917, 1, 15917, 'TOB_INTAKE_MANIFOLD_PRESSURE_7', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 500, 250, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15918, 1, 15918, 'TOB_INTAKE_MANIFOLD_PRESSURE_8', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 500, 275, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15919, 1, 15919, 'TOB_SUPPLY_GAS_METHANE_PERCENT_1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', 0, 100, 80, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15920, 1, 15920, 'TOB_SUPPLY_GAS_METHANE_PERCENT_2', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', 0, 100, 95, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15921, 1, 15921, 'TORQUE_OVER_BOOST_OFFSET_1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', -100, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15922, 1, 15922, 'TORQUE_OVER_BOOST_OFFSET_2', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', -100, 100, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15923, 1, 15923, 'TORQUE_OVER_BOOST_OFFSET_3', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', -100, 100, 2, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15924, 1, 15924, 'TORQUE_OVER_BOOST_OFFSET_4', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', -100, 100, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15925, 1, 15925, 'TORQUE_OVER_BOOST_OFFSET_5', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', -100, 100, 4, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15926, 1, 15926, 'TORQUE_OVER_BOOST_OFFSET_6', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', -100, 100, 5, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15927, 1, 15927, 'TORQUE_OVER_BOOST_OFFSET_7', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', -100, 100, 6, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15928, 1, 15928, 'TORQUE_OVER_BOOST_OFFSET_8', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', -100, 100, 7, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15929, 1, 15929, 'TORQUE_OVER_BOOST_OFFSET_9', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', -100, 100, -2, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15930, 1, 15930, 'TORQUE_OVER_BOOST_OFFSET_10', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', -100, 100, -1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15931, 1, 15931, 'TORQUE_OVER_BOOST_OFFSET_11', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', -100, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15932, 1, 15932, 'TORQUE_OVER_BOOST_OFFSET_12', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', -100, 100, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15933, 1, 15933, 'TORQUE_OVER_BOOST_OFFSET_13', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', -100, 100, 2, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15934, 1, 15934, 'TORQUE_OVER_BOOST_OFFSET_14', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', -100, 100, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15935, 1, 15935, 'TORQUE_OVER_BOOST_OFFSET_15', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', -100, 100, 4, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15936, 1, 15936, 'TORQUE_OVER_BOOST_OFFSET_16', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', -100, 100, 5, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15938, 1, 15938, 'TOB_INTAKE_MANIFOLD_PRESSURE_MAX_LIMIT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 500, 400, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15940, 1, 15940, 'TOB_SUPPLY_GAS_METHANE_PERCENT_MAX_LIMIT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', 0, 100, 100, NULL, NULL, 0);
INSERT INTO Parameters VALUES (30331, 1, 30331, 'TORQUE_OVER_BOOST_OFFSET_TABLE_TEST_ENABLE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15706, 1, 15706, 'AN_MNPEN', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 100, 80, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15627, 1, 15627, 'C_AFMNLD', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 100, 85, NULL, NULL, 0);
INSERT INTO Parameters VALUES (110129, 1, 110129, 'TOB_RUN_LOCATION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 3, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (110092, 1, 110092, 'TOB_STATE_COMMAND', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (5701665, 1, 0, 'TORQUE_OVER_BOOST_OFFSET_TABLE_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);

-- The electronic fuel control actuator test (001): its status (a TestStatus number: 0 not running,
-- 1 running, 2 coolant temperature low, 3 fuel system fault, 13 engine speed low, 16 engine speed
-- high, 21 passed, 22 failed, 27 not converged), the actuator's commanded and measured positions it
-- monitors (%) and its operation (0x00010002, known to the ECM by the test's name), which takes the
-- test state (16788037: 0 start, 1 stop). The part names no ids: they carry the test's name, in its
-- range 0x0001nnnn. The engine speed (16782467) it monitors is 016's, the coolant temperature
-- (1179650) the sample's.
INSERT INTO Parameters VALUES (65537, 1, 65537, 'ELECTRONIC_FUEL_CONTROL_ACTUATOR_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (65538, 1, 65538, 'ELECTRONIC_FUEL_CONTROL_ACTUATOR_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (65539, 1, 65539, 'ELECTRONIC_FUEL_CONTROL_ACTUATOR_COMMANDED_POSITION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (65540, 1, 65540, 'ELECTRONIC_FUEL_CONTROL_ACTUATOR_POSITION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
-- The power generation tuning test (100): its tunable governor gain, integral and derivative gain
-- and speed droop (%), the lower and upper limit of each, the droop enable (the droop is locked
-- while it is 0), the tuning enable and state and its operation (0x01000008, known to the ECM by
-- the test's name), which takes the test state (16788037: 0 start, 1 stop). The part names no ids:
-- they take its range 0x0100nnnn.
INSERT INTO Parameters VALUES (16777217, 1, 16777217, 'PGT_GOVERNOR_GAIN', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 1000, 120, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16777218, 1, 16777218, 'PGT_GOVERNOR_INTEGRAL_GAIN', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 1000, 60, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16777219, 1, 16777219, 'PGT_GOVERNOR_DERIVATIVE_GAIN', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 1000, 5, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16777220, 1, 16777220, 'PGT_SPEED_DROOP', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', 0, 100, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16777233, 1, 16777233, 'PGT_GOVERNOR_GAIN_LOWER_LIMIT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 1000, 50, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16777234, 1, 16777234, 'PGT_GOVERNOR_INTEGRAL_GAIN_LOWER_LIMIT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 1000, 10, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16777235, 1, 16777235, 'PGT_GOVERNOR_DERIVATIVE_GAIN_LOWER_LIMIT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16777236, 1, 16777236, 'PGT_SPEED_DROOP_LOWER_LIMIT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16777249, 1, 16777249, 'PGT_GOVERNOR_GAIN_UPPER_LIMIT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 1000, 400, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16777250, 1, 16777250, 'PGT_GOVERNOR_INTEGRAL_GAIN_UPPER_LIMIT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 1000, 200, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16777251, 1, 16777251, 'PGT_GOVERNOR_DERIVATIVE_GAIN_UPPER_LIMIT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 1000, 50, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16777252, 1, 16777252, 'PGT_SPEED_DROOP_UPPER_LIMIT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', 0, 100, 10, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16777221, 1, 16777221, 'PGT_SPEED_DROOP_ENABLE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16777222, 1, 16777222, 'PGT_TUNING_ENABLE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16777223, 1, 16777223, 'PGT_TUNING_STATE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16777224, 1, 16777224, 'POWERGEN_TUNING_TEST', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The dual fueling table override (075): its operation (0x00750003, known to the ECM by the
-- feature's name), which takes the test state (16788037: 0 start, 1 stop). The override's status
-- (0x00750001: inactive, active, ECM faults) and the feature type (0x00750002: off, periodic,
-- prestart, both) are enumerations, defined by the configuration alone. The part names no ids:
-- these are in its range 0x0075nnnn.
INSERT INTO Parameters VALUES (7667715, 1, 7667715, 'DUAL_FUELING_TABLE_OVERRIDE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The ether injection test (152): its status (16832657, a TestStatus number: 0 not running,
-- 1 running, 2 engine stopped, 3 system temperature high, 4 active fault, 5 high engine speed) and
-- its operation (271, known to the ECM by the test's name), which takes the test state (16788037:
-- 0 start, 1 stop); the ids are the code's.
INSERT INTO Parameters VALUES (16832657, 1, 16832657, 'ETHER_INJECTION_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (271, 1, 271, 'ETHER_INJECTION_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);

-- The coolant thermostat actuator test (007): its status (a TestStatus number: 0 inactive, 1 active,
-- 6 engine speed detected, 10 fault conditions detected, 13 battery voltage low, 21 passed, 22-24
-- response, overshoot or stability failure), the coolant thermostat position (%) and battery
-- voltage (mV) it monitors and its operation (0x00070002, known to the ECM by the test's name), which
-- takes the test state (16788037: 0 start, 1 stop). The part names no ids: they carry the test's
-- name, in its range 0x0007nnnn. The engine speed (16782467) it monitors is 016's.
INSERT INTO Parameters VALUES (458753, 1, 458753, 'COOLANT_THERMOSTAT_ACTUATOR_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (458754, 1, 458754, 'COOLANT_THERMOSTAT_ACTUATOR_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (458755, 1, 458755, 'COOLANT_THERMOSTAT_POSITION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (458756, 1, 458756, 'COOLANT_THERMOSTAT_ACTUATOR_BATTERY_VOLTAGE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '9895938', 0, 32000, 0, NULL, NULL, 0);
-- The aftertreatment temperature sensor test (026, JALNOTEC): its status (a TestStatus number: 0 not
-- running, 1 running, 3-44 the reason that prohibits or ends it, 22 passed, 23 failed, 99 initiated)
-- and its operation (0x00260002, known to the ECM by the test's name), which takes the test state
-- (16788037: 0 start, 1 stop). The part names no ids: they carry the test's name, in its range
-- 0x0026nnnn.
INSERT INTO Parameters VALUES (2490369, 1, 2490369, 'AFT_TEMPERATURE_SENSOR_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2490370, 1, 2490370, 'AFT_TEMPERATURE_SENSOR_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The shut-off valve solenoid actuator test (027): the test enable, the mode (1 manual override, 2
-- purge verification), the FDSS valve's current (mA, unit 0x00270002) and resistance (ohm, unit
-- 0x00270001) and the test's operation (215, known to the ECM by the test's name), which takes the
-- test state (16788037: 0 start, 1 stop) and the mode. The test status and the valve status are enumerations,
-- defined by the configuration alone. The ids are the part's.
INSERT INTO Parameters VALUES (16808917, 1, 16808917, 'TST_FDSS_TEST_STATUS_S_TESTENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16809090, 1, 16809090, 'TST_FDSS_TEST_MODE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 2, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16797686, 1, 16797686, 'TST_FDSS_TEST_CURRENT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '2555906', 0, 5000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16797687, 1, 16797687, 'TST_FDSS_TEST_RESISTANCE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '2555905', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (215, 1, 215, 'SHUT_OFF_VALVE_SOLENOID_ACTUATOR_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);

-- The battery refrigerant compressor override test (131): its status (a TestStatusEnum number: 0 not
-- running, 1 running, 2-22 a prohibit or abort reason), the compressor speed (rpm), refrigerant
-- pressure (kPa) and battery coolant temperature (degC) it monitors and its operation (0x01310002,
-- known to the ECM by the test's name), which takes the test state (16788037: 0 start, 1 stop). The
-- part names no ids: they carry the test's name, in its range 0x0131nnnn.
INSERT INTO Parameters VALUES (19988481, 1, 19988481, 'BATTERY_REFRIGERANT_COMPRESSOR_OVERRIDE_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19988482, 1, 19988482, 'BATTERY_REFRIGERANT_COMPRESSOR_OVERRIDE_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19988483, 1, 19988483, 'BATTERY_REFRIGERANT_COMPRESSOR_SPEED', 1, NULL, NULL, NULL, 16, 1, 0, 0, '1', 0, 10000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19988484, 1, 19988484, 'BATTERY_REFRIGERANT_PRESSURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 4000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19988485, 1, 19988485, 'BATTERY_COOLANT_TEMPERATURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 120, 0, NULL, NULL, 0);
-- The air handling performance test (068): its status, repair decision and abort reason, the grid's
-- parameters (the engine speed, 16782467, is 016's; twelve sensor parameters in the part's range
-- 0x00680006-0x00680011, the code names none), the results of its four check logs, the ECM's
-- fault and its operation (249, named by the code, known to the ECM by the test's name), which
-- takes the test state (16788037: 0 start, 1 stop).
INSERT INTO Parameters VALUES (16832049, 1, 16832049, 'AIR_HANDLING_PERFORMANCE_REPAIR_DECISION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832061, 1, 16832061, 'AIR_HANDLING_PERFORMANCE_ABORT_REASON', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832048, 1, 16832048, 'AIR_HANDLING_PERFORMANCE_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16811448, 1, 16811448, 'EXHAUST_GAS_PRESSURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 500, 105, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16788028, 1, 16788028, 'VGT_ACTUATOR_POSITION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 40, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16790207, 1, 16790207, 'EGR_VALVE_POSITION_MEASURED', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 20, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16824091, 1, 16824091, 'INTAKE_AIR_THROTTLE_POSITION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 100, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6815750, 1, 6815750, 'INTAKE_MANIFOLD_PRESSURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '11802', 0, 500, 180, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6815751, 1, 6815751, 'TURBOCHARGER_SPEED', 1, NULL, NULL, NULL, 32, 1, 0, 0, '1', 0, 200000, 60000, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6815752, 1, 6815752, 'INTAKE_AIR_FLOW', 1, NULL, NULL, NULL, 32, 1, 0, 0, '11803', 0, 5000, 900, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6815753, 1, 6815753, 'EGR_DIFFERENTIAL_PRESSURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '11802', 0, 100, 12, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6815754, 1, 6815754, 'EXHAUST_THROTTLE_POSITION', 1, NULL, NULL, NULL, 32, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6815755, 1, 6815755, 'INTAKE_MANIFOLD_TEMPERATURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '3', -40, 210, 45, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6815756, 1, 6815756, 'COMPRESSOR_INLET_PRESSURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '11802', 0, 200, 98, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6815757, 1, 6815757, 'COMPRESSOR_INLET_TEMPERATURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '3', -40, 210, 25, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6815758, 1, 6815758, 'EGR_ORIFICE_TEMPERATURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '3', -40, 600, 120, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6815759, 1, 6815759, 'APT_COOLANT_TEMPERATURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '3', -40, 210, 85, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6815760, 1, 6815760, 'AMBIENT_AIR_PRESSURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '11802', 0, 200, 101, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6815761, 1, 6815761, 'DPF_DIFFERENTIAL_PRESSURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '11802', 0, 100, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832072, 1, 16832072, 'APT_VGT_MINIMUM_POSITION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', 0, 65535, 10, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832073, 1, 16832073, 'APT_VGT_MAXIMUM_POSITION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', 0, 65535, 90, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832074, 1, 16832074, 'APT_EGR_MINIMUM_POSITION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', 0, 65535, 10, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832075, 1, 16832075, 'APT_EGR_MAXIMUM_POSITION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', 0, 65535, 90, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832076, 1, 16832076, 'APT_INTAKE_AIR_THROTTLE_MINIMUM_POSITION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', 0, 65535, 10, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832077, 1, 16832077, 'APT_INTAKE_AIR_THROTTLE_MAXIMUM_POSITION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', 0, 65535, 90, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832078, 1, 16832078, 'APT_AVERAGE_AMBIENT_AIR_PRESSURE_AVERAGE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 101, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832079, 1, 16832079, 'APT_EXHAUST_PRESSURE_MAXIMUM_UNRESPONSIVE_TIME', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 2, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832080, 1, 16832080, 'APT_INTAKE_PRESSURE_MAXIMUM_UNRESPONSIVE_TIME', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 2, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832081, 1, 16832081, 'APT_TURBO_SPEED_MAXIMUM_UNRESPONSIVE_TIME', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 2, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832082, 1, 16832082, 'APT_EGR_DIFFERENTIAL_PRESSURE_SPIKE_COUNTS', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832097, 1, 16832097, 'APT_BOOST_CHARGE_CUMULATIVE_ERROR_1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832098, 1, 16832098, 'APT_BOOST_CHARGE_CUMULATIVE_ERROR_2', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832099, 1, 16832099, 'APT_BOOST_CHARGE_CUMULATIVE_ERROR_3', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832100, 1, 16832100, 'APT_BOOST_CHARGE_CUMULATIVE_ERROR_4', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832101, 1, 16832101, 'APT_EXHAUST_PRESSURE_CUMULATIVE_ERROR_1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832102, 1, 16832102, 'APT_EXHAUST_PRESSURE_CUMULATIVE_ERROR_2', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832103, 1, 16832103, 'APT_EXHAUST_PRESSURE_CUMULATIVE_ERROR_3', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832104, 1, 16832104, 'APT_EXHAUST_PRESSURE_CUMULATIVE_ERROR_4', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832105, 1, 16832105, 'APT_AVERAGE_INTAKE_RESTRICTION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832106, 1, 16832106, 'APT_OPEN_NORMAL_SCALAR', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832107, 1, 16832107, 'APT_CLOSE_NORMAL_SCALAR', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832108, 1, 16832108, 'APT_EGR_CHARGE_CUMULATIVE_ERROR_1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832109, 1, 16832109, 'APT_EGR_CHARGE_CUMULATIVE_ERROR_2', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832110, 1, 16832110, 'APT_EGR_CHARGE_CUMULATIVE_ERROR_3', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832111, 1, 16832111, 'APT_EGR_CHARGE_CUMULATIVE_ERROR_4', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832112, 1, 16832112, 'APT_EGR_CHARGE_CUMULATIVE_ERROR_5', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832113, 1, 16832113, 'APT_EGR_CHARGE_CUMULATIVE_ERROR_6', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832114, 1, 16832114, 'APT_EGR_CHARGE_CUMULATIVE_ERROR_7', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832115, 1, 16832115, 'APT_EGR_EFFECTIVE_FLOW_AREA_1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832116, 1, 16832116, 'APT_EGR_EFFECTIVE_FLOW_AREA_2', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832117, 1, 16832117, 'APT_EGR_EFFECTIVE_FLOW_AREA_3', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832118, 1, 16832118, 'APT_EGR_EFFECTIVE_FLOW_AREA_4', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832119, 1, 16832119, 'APT_EGR_EFFECTIVE_FLOW_AREA_5', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832120, 1, 16832120, 'APT_EGR_EFFECTIVE_FLOW_AREA_6', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832121, 1, 16832121, 'APT_EGR_EFFECTIVE_FLOW_AREA_7', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832122, 1, 16832122, 'APT_EGR_COOLER_EFFECTIVE_AVERAGE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832083, 1, 16832083, 'APT_MAXIMUM_VGT_EXHAUST_PRESSURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 150, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832084, 1, 16832084, 'APT_MAXIMUM_VGT_POSITION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', 0, 65535, 90, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832085, 1, 16832085, 'APT_VGT_EXHAUST_PRESSURE_CUMULATIVE_ERROR_1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832086, 1, 16832086, 'APT_VGT_EXHAUST_PRESSURE_CUMULATIVE_ERROR_2', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832087, 1, 16832087, 'APT_VGT_EXHAUST_PRESSURE_CUMULATIVE_ERROR_3', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832088, 1, 16832088, 'APT_ATP_EXHAUST_PRESSURE_CUMULATIVE_ERROR_1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832089, 1, 16832089, 'APT_EXHAUST_PRESSUR_CUMULATIVE_ERROR_2', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832090, 1, 16832090, 'APT_ATP_EXHAUST_PRESSURE_CUMULATIVE_ERROR_3', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832091, 1, 16832091, 'APT_MAXIMUM_EGR_DELTA_PRESSURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 150, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832092, 1, 16832092, 'APT_MAXIMUM_VGT_DEADBAND_COUNTS', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832093, 1, 16832093, 'APT_MAXIMUM_VGT_POSITION_VARIATIONS', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', 0, 65535, 90, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832094, 1, 16832094, 'APT_MAXIMUM_EXHAUST_PRESSURE_RISE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 65535, 150, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832095, 1, 16832095, 'APT_MAXIMUM_EXHAUST_PRESSURE_RISING_TIME', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 2, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832096, 1, 16832096, 'APT_ATPVGT_MAXIMUM_POSITION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '5', 0, 65535, 90, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16786053, 1, 16786053, 'ECM_FAULTS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16786048, 1, 16786048, 'FAULT_CODE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 2346, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16786049, 1, 16786049, 'FAULT_COUNTS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16786047, 1, 16786047, 'FAULT_ACTIVE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (249, 1, 249, 'AIR_HANDLING_PERFORMANCE_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);

-- The lambda offset table (113, gas engine): the test's enable (read by its element name), the
-- multipoint injection adjustment enable MNPAJEN and the closed-loop lambda mode C_AFMODE (1
-- enabled); the monitors; the table's 8 intake manifold pressure and 2 supply gas methane points
-- with their axes' upper limits and its 16 lambda offsets CEA_LOAD_SF_1P-16P; the adjustable base
-- lambda offset and desired lambda limits (these in thousandths of lambda); where the ECM runs from (0 RAM, 1
-- EEPROM), its calibration mode (0 default, 1 development) and the copy of RAM to EEPROM
-- (operation 8, known to the ECM as COPY_RAM_TO_EE; its row's Id is the part's 0x01130002, as Id 8
-- is taken). The ids are the code's (057 names the same monitors, enable, run location and mode: their rows stand once, in 057's block).
INSERT INTO Parameters VALUES (30332, 1, 30332, 'CEA_MAX_NPA_JENBLD', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15607, 1, 15607, 'C_AFMODE', 3, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15871, 1, 15871, 'LAMBDA_OFFSET_IMP_1', 3, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 400, 100, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15872, 1, 15872, 'LAMBDA_OFFSET_IMP_2', 3, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 400, 125, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15873, 1, 15873, 'LAMBDA_OFFSET_IMP_3', 3, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 400, 150, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15874, 1, 15874, 'LAMBDA_OFFSET_IMP_4', 3, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 400, 175, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15875, 1, 15875, 'LAMBDA_OFFSET_IMP_5', 3, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 400, 200, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15876, 1, 15876, 'LAMBDA_OFFSET_IMP_6', 3, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 400, 225, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15877, 1, 15877, 'LAMBDA_OFFSET_IMP_7', 3, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 400, 250, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15878, 1, 15878, 'LAMBDA_OFFSET_IMP_8', 3, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 400, 275, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15880, 1, 15880, 'LAMBDA_OFFSET_IMP_MAX', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11802', 0, 400, 300, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15881, 1, 15881, 'LAMBDA_OFFSET_SGMP_1', 3, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 70, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15882, 1, 15882, 'LAMBDA_OFFSET_SGMP_2', 3, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 95, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15884, 1, 15884, 'LAMBDA_OFFSET_SGMP_MAX', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 100, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15885, 1, 15885, 'CEA_LOAD_SF_1P', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', -500, 500, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15886, 1, 15886, 'CEA_LOAD_SF_2P', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', -500, 500, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15887, 1, 15887, 'CEA_LOAD_SF_3P', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', -500, 500, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15888, 1, 15888, 'CEA_LOAD_SF_4P', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', -500, 500, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15889, 1, 15889, 'CEA_LOAD_SF_5P', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', -500, 500, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15890, 1, 15890, 'CEA_LOAD_SF_6P', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', -500, 500, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15891, 1, 15891, 'CEA_LOAD_SF_7P', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', -500, 500, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15892, 1, 15892, 'CEA_LOAD_SF_8P', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', -500, 500, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15893, 1, 15893, 'CEA_LOAD_SF_9P', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', -500, 500, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15894, 1, 15894, 'CEA_LOAD_SF_10P', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', -500, 500, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15895, 1, 15895, 'CEA_LOAD_SF_11P', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', -500, 500, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15896, 1, 15896, 'CEA_LOAD_SF_12P', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', -500, 500, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15897, 1, 15897, 'CEA_LOAD_SF_13P', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', -500, 500, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15898, 1, 15898, 'CEA_LOAD_SF_14P', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', -500, 500, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15899, 1, 15899, 'CEA_LOAD_SF_15P', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', -500, 500, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15900, 1, 15900, 'CEA_LOAD_SF_16P', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', -500, 500, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15903, 1, 15903, 'BASE_LAMBDA_OFFSET', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', -500, 500, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15904, 1, 15904, 'DESIRED_LAMBDA_LOWER_LIMIT', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', 500, 2000, 950, NULL, NULL, 0);
INSERT INTO Parameters VALUES (15905, 1, 15905, 'DESIRED_LAMBDA_UPPER_LIMIT', 3, NULL, NULL, NULL, 16, 1, 0, 0, '', 500, 2000, 1300, NULL, NULL, 0);
INSERT INTO Parameters VALUES (18022402, 1, 8, 'COPY_RAM_TO_EE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The thermal management system manual deaeration test (101): its status (a TestStatusEnum number:
-- 0 not running, 1 running, 8 parking brake released, 37 parking brake not engaged ...), the speed
-- commands of pumps 1, 2, 3 and 5 and their speed feedbacks (%), and its operation (276, known to
-- the ECM by the test's name), which takes the test state (16788037: 0 start, 1 stop) and the four
-- commands; the ids are the code's.
INSERT INTO Parameters VALUES (16832850, 1, 16832850, 'TMS_DEAERATION_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832851, 1, 16832851, 'TMS_PUMP_1_SPEED_COMMAND', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832863, 1, 16832863, 'TMS_PUMP_2_SPEED_COMMAND', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832864, 1, 16832864, 'TMS_PUMP_3_SPEED_COMMAND', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832865, 1, 16832865, 'TMS_PUMP_5_SPEED_COMMAND', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832849, 1, 16832849, 'TMS_PUMP_1_SPEED_FEEDBACK', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832866, 1, 16832866, 'TMS_PUMP_2_SPEED_FEEDBACK', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832867, 1, 16832867, 'TMS_PUMP_3_SPEED_FEEDBACK', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16832868, 1, 16832868, 'TMS_PUMP_5_SPEED_FEEDBACK', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (276, 1, 276, 'TMS_MANUAL_DEAERATION_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The NOx control diagnostic history (028): the ECM's event logs, array 0x0028 (its table
-- 0x0028), a table of four columns (occurrence count, duration (s), total engine hours (s),
-- active time (s)): two records of the SCR catalyst error log, then two of the DEF quality sensor
-- error log, then two of the DEF tank manager error log; a record with no occurrences holds no
-- event. The part names no ids: the logs take the part's range 0x0028nnnn.
INSERT INTO Parameters VALUES (2621441, 1, 2621441, 'NOX_CONTROL_SCR_CATALYST_ERROR_LOG_1_OCCURRENCE_COUNT', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621442, 1, 2621442, 'NOX_CONTROL_SCR_CATALYST_ERROR_LOG_1_DURATION', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621443, 1, 2621443, 'NOX_CONTROL_SCR_CATALYST_ERROR_LOG_1_TOTAL_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621444, 1, 2621444, 'NOX_CONTROL_SCR_CATALYST_ERROR_LOG_1_ACTIVE_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621445, 1, 2621445, 'NOX_CONTROL_SCR_CATALYST_ERROR_LOG_2_OCCURRENCE_COUNT', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621446, 1, 2621446, 'NOX_CONTROL_SCR_CATALYST_ERROR_LOG_2_DURATION', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621447, 1, 2621447, 'NOX_CONTROL_SCR_CATALYST_ERROR_LOG_2_TOTAL_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621448, 1, 2621448, 'NOX_CONTROL_SCR_CATALYST_ERROR_LOG_2_ACTIVE_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621449, 1, 2621449, 'NOX_CONTROL_DEF_QUALITY_SENSOR_ERROR_LOG_1_OCCURRENCE_COUNT', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621450, 1, 2621450, 'NOX_CONTROL_DEF_QUALITY_SENSOR_ERROR_LOG_1_DURATION', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621451, 1, 2621451, 'NOX_CONTROL_DEF_QUALITY_SENSOR_ERROR_LOG_1_TOTAL_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621452, 1, 2621452, 'NOX_CONTROL_DEF_QUALITY_SENSOR_ERROR_LOG_1_ACTIVE_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621453, 1, 2621453, 'NOX_CONTROL_DEF_QUALITY_SENSOR_ERROR_LOG_2_OCCURRENCE_COUNT', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621454, 1, 2621454, 'NOX_CONTROL_DEF_QUALITY_SENSOR_ERROR_LOG_2_DURATION', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621455, 1, 2621455, 'NOX_CONTROL_DEF_QUALITY_SENSOR_ERROR_LOG_2_TOTAL_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621456, 1, 2621456, 'NOX_CONTROL_DEF_QUALITY_SENSOR_ERROR_LOG_2_ACTIVE_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621457, 1, 2621457, 'NOX_CONTROL_DEF_TANK_MANAGER_ERROR_LOG_1_OCCURRENCE_COUNT', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621458, 1, 2621458, 'NOX_CONTROL_DEF_TANK_MANAGER_ERROR_LOG_1_DURATION', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621459, 1, 2621459, 'NOX_CONTROL_DEF_TANK_MANAGER_ERROR_LOG_1_TOTAL_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621460, 1, 2621460, 'NOX_CONTROL_DEF_TANK_MANAGER_ERROR_LOG_1_ACTIVE_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621461, 1, 2621461, 'NOX_CONTROL_DEF_TANK_MANAGER_ERROR_LOG_2_OCCURRENCE_COUNT', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621462, 1, 2621462, 'NOX_CONTROL_DEF_TANK_MANAGER_ERROR_LOG_2_DURATION', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621463, 1, 2621463, 'NOX_CONTROL_DEF_TANK_MANAGER_ERROR_LOG_2_TOTAL_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2621464, 1, 2621464, 'NOX_CONTROL_DEF_TANK_MANAGER_ERROR_LOG_2_ACTIVE_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
-- The charge session history (025): the ECM's charge session log, array 0x0025 (its table 0x0025),
-- one record a charge session of five elements: its id, its date (s since 1970-01-01 UTC), the state
-- of charge (%) at its start and end and the energy charged (kWh). The part names no ids: the log
-- takes the part's range 0x0025nnnn.
INSERT INTO Parameters VALUES (2424833, 1, 2424833, 'CHARGE_SESSION_LOG_1_ID', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2424834, 1, 2424834, 'CHARGE_SESSION_LOG_1_DATE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2424835, 1, 2424835, 'CHARGE_SESSION_LOG_1_START_SOC', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2424836, 1, 2424836, 'CHARGE_SESSION_LOG_1_END_SOC', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2424837, 1, 2424837, 'CHARGE_SESSION_LOG_1_ENERGY', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2424838, 1, 2424838, 'CHARGE_SESSION_LOG_2_ID', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2424839, 1, 2424839, 'CHARGE_SESSION_LOG_2_DATE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2424840, 1, 2424840, 'CHARGE_SESSION_LOG_2_START_SOC', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2424841, 1, 2424841, 'CHARGE_SESSION_LOG_2_END_SOC', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2424842, 1, 2424842, 'CHARGE_SESSION_LOG_2_ENERGY', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2424843, 1, 2424843, 'CHARGE_SESSION_LOG_3_ID', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2424844, 1, 2424844, 'CHARGE_SESSION_LOG_3_DATE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2424845, 1, 2424845, 'CHARGE_SESSION_LOG_3_START_SOC', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2424846, 1, 2424846, 'CHARGE_SESSION_LOG_3_END_SOC', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2424847, 1, 2424847, 'CHARGE_SESSION_LOG_3_ENERGY', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 1000, 0, NULL, NULL, 0);
-- The LOM metric history (083): the feature's enable (0x00830100, 1 enabled), the ECM's LOM metric
-- log, array 0x0083 (its table 0x0083), one record a row of three elements: the key-on time (s),
-- the ECM real time (s since 1 January 1970, UTC) and the average LOM; and the reset (0x00830200,
-- known to the ECM by the feature's name), which takes no argument. The part names no ids: these
-- are in its range 0x0083nnnn.
INSERT INTO Parameters VALUES (8585472, 1, 8585472, 'LOM_METRIC_HISTORY_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8585217, 1, 8585217, 'LOM_METRIC_LOG_1_KEY_ON_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8585218, 1, 8585218, 'LOM_METRIC_LOG_1_ECM_REAL_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8585219, 1, 8585219, 'LOM_METRIC_LOG_1_AVERAGE_LOM', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8585220, 1, 8585220, 'LOM_METRIC_LOG_2_KEY_ON_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8585221, 1, 8585221, 'LOM_METRIC_LOG_2_ECM_REAL_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8585222, 1, 8585222, 'LOM_METRIC_LOG_2_AVERAGE_LOM', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8585223, 1, 8585223, 'LOM_METRIC_LOG_3_KEY_ON_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8585224, 1, 8585224, 'LOM_METRIC_LOG_3_ECM_REAL_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8585225, 1, 8585225, 'LOM_METRIC_LOG_3_AVERAGE_LOM', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8585728, 1, 8585728, 'LOM_METRIC_HISTORY_RESET', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The high sulphur fuel history (087): the ECM's AFT high-sulphur-fuel event log, array 0x0087
-- (its table 0x0087), a record a row of two elements (ECM real time (s since 1970 UTC), engine
-- hours (s)); a record with no real time holds no event. The engine-lifetime totals (engine hours
-- on high sulphur fuel (h), event count) stand after a gap at 0x00870101, so that the array ends
-- before them. The part names no ids: they take the part's range 0x0087nnnn.
INSERT INTO Parameters VALUES (8847361, 1, 8847361, 'AFT_HIGH_SULPHUR_FUEL_EVENT_LOG_1_ECM_REAL_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8847362, 1, 8847362, 'AFT_HIGH_SULPHUR_FUEL_EVENT_LOG_1_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8847363, 1, 8847363, 'AFT_HIGH_SULPHUR_FUEL_EVENT_LOG_2_ECM_REAL_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8847364, 1, 8847364, 'AFT_HIGH_SULPHUR_FUEL_EVENT_LOG_2_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8847365, 1, 8847365, 'AFT_HIGH_SULPHUR_FUEL_EVENT_LOG_3_ECM_REAL_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8847366, 1, 8847366, 'AFT_HIGH_SULPHUR_FUEL_EVENT_LOG_3_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8847617, 1, 8847617, 'AFT_HIGH_SULPHUR_FUEL_TOTAL_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '3473409', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8847618, 1, 8847618, 'AFT_HIGH_SULPHUR_FUEL_TOTAL_EVENT_COUNT', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
-- The automatic engine stop inhibit history (090): its statistics, inhibit reasons, service reset
-- info, external devices' log (array 0x0090) and service reset operation; the part names no ids:
-- these take its range 0x0090nnnn.
INSERT INTO Parameters VALUES (9437185, 1, 9437185, 'AESIH_EXTERNAL_DEVICE_1', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437186, 1, 9437186, 'AESIH_EXTERNAL_DEVICE_1_INHIBIT_COUNT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437187, 1, 9437187, 'AESIH_EXTERNAL_DEVICE_2', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437188, 1, 9437188, 'AESIH_EXTERNAL_DEVICE_2_INHIBIT_COUNT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437189, 1, 9437189, 'AESIH_EXTERNAL_DEVICE_3', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437190, 1, 9437190, 'AESIH_EXTERNAL_DEVICE_3_INHIBIT_COUNT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437441, 1, 9437441, 'AESIH_SHORT_TERM_ENGINE_STOP_OPPORTUNITIES', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437457, 1, 9437457, 'AESIH_LONG_TERM_ENGINE_STOP_OPPORTUNITIES', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437442, 1, 9437442, 'AESIH_SHORT_TERM_ALLOWED_ENGINE_STOP_OPPORTUNITIES', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437458, 1, 9437458, 'AESIH_LONG_TERM_ALLOWED_ENGINE_STOP_OPPORTUNITIES', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437443, 1, 9437443, 'AESIH_SHORT_TERM_ENGINE_STOP_OPPORTUNITIES_TAKEN', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437459, 1, 9437459, 'AESIH_LONG_TERM_ENGINE_STOP_OPPORTUNITIES_TAKEN', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437444, 1, 9437444, 'AESIH_SHORT_TERM_PERCENT_ALLOWED_ENGINE_STOP_OPPORTUNITIES', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437460, 1, 9437460, 'AESIH_LONG_TERM_PERCENT_ALLOWED_ENGINE_STOP_OPPORTUNITIES', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437445, 1, 9437445, 'AESIH_SHORT_TERM_PERCENT_ALLOWED_ENGINE_STOPS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437461, 1, 9437461, 'AESIH_LONG_TERM_PERCENT_ALLOWED_ENGINE_STOPS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437446, 1, 9437446, 'AESIH_SHORT_TERM_PERCENT_OVERALL_ENGINE_STOPS_TAKEN', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437462, 1, 9437462, 'AESIH_LONG_TERM_PERCENT_OVERALL_ENGINE_STOPS_TAKEN', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437473, 1, 9437473, 'AESIH_SHORT_TERM_INHIBIT_AFTERTREATMENT_PROTECTION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437474, 1, 9437474, 'AESIH_SHORT_TERM_INHIBIT_AFTERTREATMENT_COLD', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437475, 1, 9437475, 'AESIH_SHORT_TERM_INHIBIT_DPF_REGENERATION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437476, 1, 9437476, 'AESIH_SHORT_TERM_INHIBIT_BATTERY_CHARGE_INSUFFICIENT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437477, 1, 9437477, 'AESIH_SHORT_TERM_INHIBIT_ENGINE_FAN_REQUEST', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437478, 1, 9437478, 'AESIH_SHORT_TERM_INHIBIT_ENGINE_PROTECTION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437479, 1, 9437479, 'AESIH_SHORT_TERM_INHIBIT_ENGINE_LOAD_HIGH', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437480, 1, 9437480, 'AESIH_SHORT_TERM_INHIBIT_ENGINE_COLD', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437481, 1, 9437481, 'AESIH_SHORT_TERM_INHIBIT_SERVICE_INHIBIT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437482, 1, 9437482, 'AESIH_SHORT_TERM_INHIBIT_AUTOMATIC_STOP_FREQUENCY_HIGH', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437483, 1, 9437483, 'AESIH_SHORT_TERM_INHIBIT_ENGINE_OIL_DISTRIBUTION_INCOMPLETE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437484, 1, 9437484, 'AESIH_SHORT_TERM_INHIBIT_ENGINE_SPEED_HIGH', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437489, 1, 9437489, 'AESIH_SERVICE_RESET_ECM_TIME_AT_LAST_RESET', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437490, 1, 9437490, 'AESIH_SERVICE_RESET_AUTOMATIC_ENGINE_STOP_OPPORTUNITIES_SINCE_RESET', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437491, 1, 9437491, 'AESIH_SERVICE_RESET_SUCCESSFUL_AUTOMATIC_ENGINE_STOPS_SINCE_RESET', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437492, 1, 9437492, 'AESIH_SERVICE_RESET_KEY_ON_TIME_SINCE_RESET', 1, NULL, NULL, NULL, 32, 1, 0, 0, '3473409', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437505, 1, 9437505, 'AESIH_EXTERNAL_DEVICE_INHIBIT_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9437506, 1, 9437506, 'AUTOMATIC_ENGINE_STOP_INHIBIT_HISTORY_RESET', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The stop start restart history (140): the feature's enable (0x01400100), the ECM's stop/start
-- event log, array 0x0140 (its table 0x0140), one record a row of twelve elements (see the sample
-- CBF), the monitors (0x01400101-0x01400103) and the reset (0x01400200, known to the ECM by the
-- feature's name), which takes no argument. The part names no ids: these are in its range.
INSERT INTO Parameters VALUES (20971776, 1, 20971776, 'STOP_START_RESTART_HISTORY_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971521, 1, 20971521, 'STOP_START_LOG_1_AUTO_STOP_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971522, 1, 20971522, 'STOP_START_LOG_1_RESTART_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971523, 1, 20971523, 'STOP_START_LOG_1_DESIRED_FUEL_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 3, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971524, 1, 20971524, 'STOP_START_LOG_1_MIN_RESTART_VOLTAGE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971525, 1, 20971525, 'STOP_START_LOG_1_MAX_RESTART_CURRENT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971526, 1, 20971526, 'STOP_START_LOG_1_ELECTRIFICATION_CONSUMPTION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971527, 1, 20971527, 'STOP_START_LOG_1_AUTO_STOP_SOC', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971528, 1, 20971528, 'STOP_START_LOG_1_RESTART_SOC', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971529, 1, 20971529, 'STOP_START_LOG_1_STOP_DURATION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971530, 1, 20971530, 'STOP_START_LOG_1_RESTART_FAILURE_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971531, 1, 20971531, 'STOP_START_LOG_1_RESTART_REQUEST_SOURCE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 15, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971532, 1, 20971532, 'STOP_START_LOG_1_RESTART_DENY_SOURCE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 15, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971533, 1, 20971533, 'STOP_START_LOG_2_AUTO_STOP_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971534, 1, 20971534, 'STOP_START_LOG_2_RESTART_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971535, 1, 20971535, 'STOP_START_LOG_2_DESIRED_FUEL_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 3, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971536, 1, 20971536, 'STOP_START_LOG_2_MIN_RESTART_VOLTAGE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971537, 1, 20971537, 'STOP_START_LOG_2_MAX_RESTART_CURRENT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971538, 1, 20971538, 'STOP_START_LOG_2_ELECTRIFICATION_CONSUMPTION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971539, 1, 20971539, 'STOP_START_LOG_2_AUTO_STOP_SOC', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971540, 1, 20971540, 'STOP_START_LOG_2_RESTART_SOC', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971541, 1, 20971541, 'STOP_START_LOG_2_STOP_DURATION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971542, 1, 20971542, 'STOP_START_LOG_2_RESTART_FAILURE_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971543, 1, 20971543, 'STOP_START_LOG_2_RESTART_REQUEST_SOURCE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 15, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971544, 1, 20971544, 'STOP_START_LOG_2_RESTART_DENY_SOURCE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 15, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971545, 1, 20971545, 'STOP_START_LOG_3_AUTO_STOP_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971546, 1, 20971546, 'STOP_START_LOG_3_RESTART_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971547, 1, 20971547, 'STOP_START_LOG_3_DESIRED_FUEL_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 3, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971548, 1, 20971548, 'STOP_START_LOG_3_MIN_RESTART_VOLTAGE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971549, 1, 20971549, 'STOP_START_LOG_3_MAX_RESTART_CURRENT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971550, 1, 20971550, 'STOP_START_LOG_3_ELECTRIFICATION_CONSUMPTION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971551, 1, 20971551, 'STOP_START_LOG_3_AUTO_STOP_SOC', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971552, 1, 20971552, 'STOP_START_LOG_3_RESTART_SOC', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971553, 1, 20971553, 'STOP_START_LOG_3_STOP_DURATION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971554, 1, 20971554, 'STOP_START_LOG_3_RESTART_FAILURE_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971555, 1, 20971555, 'STOP_START_LOG_3_RESTART_REQUEST_SOURCE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 15, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971556, 1, 20971556, 'STOP_START_LOG_3_RESTART_DENY_SOURCE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 15, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971777, 1, 20971777, 'STOP_START_AUTO_STOP_COUNT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 214, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971778, 1, 20971778, 'STOP_START_RESTART_FAILURE_COUNT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20971779, 1, 20971779, 'STOP_START_BATTERY_SOC', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 78, NULL, NULL, 0);
INSERT INTO Parameters VALUES (20972032, 1, 20972032, 'STOP_START_RESTART_HISTORY_RESET', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The stop-start service inhibit (111): its operation (0x01110002, known to the ECM by the
-- feature's name), which takes the test state (16788037: 0 start, 1 stop). The inhibit's status
-- (0x01110001: inactive, active) is an enumeration, defined by the configuration alone. The part
-- names no ids: these are in its range 0x0111nnnn.
INSERT INTO Parameters VALUES (17891330, 1, 17891330, 'STOP_START_SERVICE_INHIBIT', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The AFT history (096): the ECM's system cleaning log, array 0x0096 (its table 0x0096), a
-- table of eight columns (ECM run time (s), ECM real time (s since 1970-01-01 UTC), start and end
-- soot load (%), DOC intake temperature, max DOC outlet and SCR intake temperatures (degC), max
-- differential pressure (kPa)): three records; a record with no run time holds no log. The part
-- names no ids: the log takes the part's range 0x0096nnnn.
INSERT INTO Parameters VALUES (9830401, 1, 9830401, 'AFT_SYSTEM_CLEANING_LOG_1_ECM_RUN_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830402, 1, 9830402, 'AFT_SYSTEM_CLEANING_LOG_1_ECM_REAL_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830403, 1, 9830403, 'AFT_SYSTEM_CLEANING_LOG_1_START_SOOT_LOAD', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830404, 1, 9830404, 'AFT_SYSTEM_CLEANING_LOG_1_END_SOOT_LOAD', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830405, 1, 9830405, 'AFT_SYSTEM_CLEANING_LOG_1_SDOC_INTAKE_TEMPERATURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830406, 1, 9830406, 'AFT_SYSTEM_CLEANING_LOG_1_MAX_DOC_OUTLET_TEMPERATURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830407, 1, 9830407, 'AFT_SYSTEM_CLEANING_LOG_1_MAX_SCR_INTAKE_TEMPERATURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830408, 1, 9830408, 'AFT_SYSTEM_CLEANING_LOG_1_MAX_DIFF_PRESSURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 500, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830409, 1, 9830409, 'AFT_SYSTEM_CLEANING_LOG_2_ECM_RUN_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830410, 1, 9830410, 'AFT_SYSTEM_CLEANING_LOG_2_ECM_REAL_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830411, 1, 9830411, 'AFT_SYSTEM_CLEANING_LOG_2_START_SOOT_LOAD', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830412, 1, 9830412, 'AFT_SYSTEM_CLEANING_LOG_2_END_SOOT_LOAD', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830413, 1, 9830413, 'AFT_SYSTEM_CLEANING_LOG_2_SDOC_INTAKE_TEMPERATURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830414, 1, 9830414, 'AFT_SYSTEM_CLEANING_LOG_2_MAX_DOC_OUTLET_TEMPERATURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830415, 1, 9830415, 'AFT_SYSTEM_CLEANING_LOG_2_MAX_SCR_INTAKE_TEMPERATURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830416, 1, 9830416, 'AFT_SYSTEM_CLEANING_LOG_2_MAX_DIFF_PRESSURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 500, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830417, 1, 9830417, 'AFT_SYSTEM_CLEANING_LOG_3_ECM_RUN_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830418, 1, 9830418, 'AFT_SYSTEM_CLEANING_LOG_3_ECM_REAL_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830419, 1, 9830419, 'AFT_SYSTEM_CLEANING_LOG_3_START_SOOT_LOAD', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830420, 1, 9830420, 'AFT_SYSTEM_CLEANING_LOG_3_END_SOOT_LOAD', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830421, 1, 9830421, 'AFT_SYSTEM_CLEANING_LOG_3_SDOC_INTAKE_TEMPERATURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830422, 1, 9830422, 'AFT_SYSTEM_CLEANING_LOG_3_MAX_DOC_OUTLET_TEMPERATURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830423, 1, 9830423, 'AFT_SYSTEM_CLEANING_LOG_3_MAX_SCR_INTAKE_TEMPERATURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (9830424, 1, 9830424, 'AFT_SYSTEM_CLEANING_LOG_3_MAX_DIFF_PRESSURE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 500, 0, NULL, NULL, 0);
-- The DEF pump filter life monitor (116): the monitors (0x01160101-0x01160103), the ECM's reset
-- log, array 0x0116 (its table 0x0116), one record a reset of two elements (see the sample CBF), and
-- the reset (0x01160200, known to the ECM by the feature's name), which takes no argument. The part
-- names no ids: these are in its range.
INSERT INTO Parameters VALUES (18219265, 1, 18219265, 'DEF_PUMP_FILTER_LIFE_REMAINING', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 35, NULL, NULL, 0);
INSERT INTO Parameters VALUES (18219266, 1, 18219266, 'DEF_PUMP_FILTER_DISTANCE_SINCE_RESET', 1, NULL, NULL, NULL, 32, 1, 0, 0, '11202', 0, 2000000, 48210, NULL, NULL, 0);
INSERT INTO Parameters VALUES (18219267, 1, 18219267, 'DEF_PUMP_FILTER_TIME_SINCE_RESET', 1, NULL, NULL, NULL, 32, 1, 0, 0, '3473409', 0, 100000, 1310, NULL, NULL, 0);
INSERT INTO Parameters VALUES (18219009, 1, 18219009, 'DEF_PUMP_FILTER_RESET_LOG_1_DISTANCE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '11202', 0, 2000000, 96540, NULL, NULL, 0);
INSERT INTO Parameters VALUES (18219010, 1, 18219010, 'DEF_PUMP_FILTER_RESET_LOG_1_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '3473409', 0, 100000, 2650, NULL, NULL, 0);
INSERT INTO Parameters VALUES (18219011, 1, 18219011, 'DEF_PUMP_FILTER_RESET_LOG_2_DISTANCE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '11202', 0, 2000000, 101220, NULL, NULL, 0);
INSERT INTO Parameters VALUES (18219012, 1, 18219012, 'DEF_PUMP_FILTER_RESET_LOG_2_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '3473409', 0, 100000, 2790, NULL, NULL, 0);
INSERT INTO Parameters VALUES (18219013, 1, 18219013, 'DEF_PUMP_FILTER_RESET_LOG_3_DISTANCE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '11202', 0, 2000000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (18219014, 1, 18219014, 'DEF_PUMP_FILTER_RESET_LOG_3_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '3473409', 0, 100000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (18219520, 1, 18219520, 'DEF_PUMP_FILTER_LIFE_MONITOR_RESET', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);

-- The ASCR catalyst cold soak override (074): its status (a FeatureStatus number: 0 inactive,
-- 1 active, 2 failed to complete, 3 complete, 4-7 prohibited, 8-10 aborted), the SCR catalyst
-- inlet, outlet and delta temperatures (C) it monitors and its operation (0x00740002, known to the
-- ECM by the feature's name), which takes the test state (16788037: 0 start, 1 stop). The part
-- names no ids: they carry the feature's name, in its range 0x0074nnnn. The engine speed
-- (16782467) it monitors is 016's.
INSERT INTO Parameters VALUES (7602177, 1, 7602177, 'ASCR_CATALYST_COLD_SOAK_OVERRIDE_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7602178, 1, 7602178, 'ASCR_CATALYST_COLD_SOAK_OVERRIDE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7602179, 1, 7602179, 'ASCR_CATALYST_INLET_TEMPERATURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7602180, 1, 7602180, 'ASCR_CATALYST_OUTLET_TEMPERATURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (7602181, 1, 7602181, 'ASCR_CATALYST_DELTA_TEMPERATURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -1040, 1040, 0, NULL, NULL, 0);
-- The boost power history (128): the ECM's boost power log, array 0x0128 (its table 0x0128), a
-- table of three columns (engine hours (s), EPD duration (s), boost power switch state (0 off,
-- 1 on)), four records, a record with no engine hours an empty slot; the monitor grid's boost
-- power switch state and total EPD duration. The part names no ids: they take its range 0x0128nnnn.
INSERT INTO Parameters VALUES (19398657, 1, 19398657, 'BOOST_POWER_LOG_1_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19398658, 1, 19398658, 'BOOST_POWER_LOG_1_EPD_DURATION', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19398659, 1, 19398659, 'BOOST_POWER_LOG_1_SWITCH_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19398660, 1, 19398660, 'BOOST_POWER_LOG_2_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19398661, 1, 19398661, 'BOOST_POWER_LOG_2_EPD_DURATION', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19398662, 1, 19398662, 'BOOST_POWER_LOG_2_SWITCH_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19398663, 1, 19398663, 'BOOST_POWER_LOG_3_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19398664, 1, 19398664, 'BOOST_POWER_LOG_3_EPD_DURATION', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19398665, 1, 19398665, 'BOOST_POWER_LOG_3_SWITCH_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19398666, 1, 19398666, 'BOOST_POWER_LOG_4_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19398667, 1, 19398667, 'BOOST_POWER_LOG_4_EPD_DURATION', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19398668, 1, 19398668, 'BOOST_POWER_LOG_4_SWITCH_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19398913, 1, 19398913, 'BOOST_POWER_SWITCH_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19398914, 1, 19398914, 'BOOST_POWER_TOTAL_EPD_DURATION', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);

-- The open loop mode lock-in (046): its enable (16804887), the engine operating mode (16806499: 0
-- closed loop, 1 open loop, 2 locked in open loop) and the operation runLambdaOpenLoopMode (64).
INSERT INTO Parameters VALUES (16804887, 1, 16804887, 'OLM_LOCK_IN_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16806499, 1, 16806499, 'ENGINE_OPERATING_MODE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (64, 1, 64, 'RUN_LAMBDA_OPEN_LOOP_MODE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);

-- The heater control test (146): its status (21364737, a TestStatus number: 0 inactive, 1 active,
-- 7-20 the prohibiting and aborting conditions), its operation (21364738, known to the ECM by the
-- test's name), which takes the test state (16788037: 0 start, 1 stop) and the modes of the heater
-- and the cabin heater (21364739, 21364740: -1 not selected, 0 on, 1 off), and the cabin and battery
-- coolant temperatures (degC) and the low-voltage supply (mV) it monitors. The part names no ids:
-- they carry the test's name, in its range 0x0146nnnn.
INSERT INTO Parameters VALUES (21364737, 1, 21364737, 'HEATER_CONTROL_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (21364738, 1, 21364738, 'HEATER_CONTROL_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (21364739, 1, 21364739, 'HEATER_TEST_MODE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', -1, 1, -1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (21364740, 1, 21364740, 'CABIN_HEATER_TEST_MODE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', -1, 1, -1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (21364741, 1, 21364741, 'CAB_COOLANT_TMPTR', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 210, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (21364742, 1, 21364742, 'BATT_COOLANT_TMPTR', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 210, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (21364743, 1, 21364743, 'HEATER_CONTROL_SUPPLY_VOLTAGE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '9895938', 0, 32000, 0, NULL, NULL, 0);
-- The vehicle range (130): the calculation method (CalSel), the inputs of the distance, fuel and
-- time methods and the calculation output. The part names no ids: they take its range 0x0130nnnn.
INSERT INTO Parameters VALUES (19922945, 1, 19922945, 'VEHICLE_RANGE_CALCULATION_METHOD', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 5, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19922946, 1, 19922946, 'VEHICLE_RANGE_DISTANCE_INPUT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11202', 0, 10000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19922947, 1, 19922947, 'VEHICLE_RANGE_FUEL_INPUT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '13001', 0, 5000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19922948, 1, 19922948, 'VEHICLE_RANGE_TIME_INPUT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3473409', 0, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19922949, 1, 19922949, 'VEHICLE_RANGE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11202', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19922950, 1, 19922950, 'VEHICLE_RANGE_INSTANTANEOUS_FUEL_ECONOMY', 1, NULL, NULL, NULL, 8, 1, 0, 0, '13002', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (19922951, 1, 19922951, 'VEHICLE_RANGE_TOTAL_AVERAGE_FUEL_ECONOMY', 1, NULL, NULL, NULL, 8, 1, 0, 0, '13002', 0, 100, 0, NULL, NULL, 0);
-- The standby engine usage life monitor (048): the last 5 standby-engine incidents, the ECM's log array
-- 0x0048 (its table 0x0048, a record of two elements: ECM real time (s since 1970 UTC), engine hours
-- (s)); the monitoring state, total faults and fault source snapshot after a gap at 0x00480101. The
-- part names no ids: they take the part's range 0x0048nnnn.
INSERT INTO Parameters VALUES (4718593, 1, 4718593, 'STANDBY_ENGINE_INCIDENT_LOG_1_ECM_REAL_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4718594, 1, 4718594, 'STANDBY_ENGINE_INCIDENT_LOG_1_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4718595, 1, 4718595, 'STANDBY_ENGINE_INCIDENT_LOG_2_ECM_REAL_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4718596, 1, 4718596, 'STANDBY_ENGINE_INCIDENT_LOG_2_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4718597, 1, 4718597, 'STANDBY_ENGINE_INCIDENT_LOG_3_ECM_REAL_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4718598, 1, 4718598, 'STANDBY_ENGINE_INCIDENT_LOG_3_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4718599, 1, 4718599, 'STANDBY_ENGINE_INCIDENT_LOG_4_ECM_REAL_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4718600, 1, 4718600, 'STANDBY_ENGINE_INCIDENT_LOG_4_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4718601, 1, 4718601, 'STANDBY_ENGINE_INCIDENT_LOG_5_ECM_REAL_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4718602, 1, 4718602, 'STANDBY_ENGINE_INCIDENT_LOG_5_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4718849, 1, 4718849, 'STANDBY_ENGINE_USAGE_MONITORING', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4718850, 1, 4718850, 'STANDBY_ENGINE_TOTAL_FAULTS', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4718851, 1, 4718851, 'STANDBY_ENGINE_FAULT_SOURCE_SNAPSHOT', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
-- The stop/start active inhibits monitor (153): its monitored parameters, active inhibit reasons,
-- external devices' inhibit log (array 0x0153) and its enable; the part names no ids: these take its
-- range 0x0153nnnn.
INSERT INTO Parameters VALUES (22216705, 1, 22216705, 'SSAIM_EXTERNAL_DEVICE_1', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (22216706, 1, 22216706, 'SSAIM_EXTERNAL_DEVICE_1_RESETS', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (22216707, 1, 22216707, 'SSAIM_EXTERNAL_DEVICE_2', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (22216708, 1, 22216708, 'SSAIM_EXTERNAL_DEVICE_2_RESETS', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (22216961, 1, 22216961, 'SSAIM_VEHICLE_SPEED', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (22216962, 1, 22216962, 'SSAIM_BATTERY_STATE_OF_CHARGE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (22217217, 1, 22217217, 'SSAIM_INHIBIT_ENGINE_TEMPERATURE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (22217218, 1, 22217218, 'SSAIM_INHIBIT_DRIVER_DOOR_OPEN', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (22217219, 1, 22217219, 'SSAIM_INHIBIT_BATTERY_LOW', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (22217473, 1, 22217473, 'SSAIM_EXTERNAL_DEVICE_INHIBIT_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The aftertreatment DPF absence history (045): the parameters its model requests, by the ids the
-- code names (20 is 024's already: the sample ECM has one parameter an id; the code names no names,
-- so 21, 2076, 2544 and 16170 carry their id), the cooldown and cleaning time stamps (2071, 2073-2075,
-- s) and the recent DPF absence events, five slots of two (engine hours, duration in s) in the part's
-- range 0x0045nnnn (the code names no ids for them); the sample holds three events.
INSERT INTO Parameters VALUES (21, 1, 21, 'AFT_DPF_ABSENCE_PARAMETER_21', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2071, 1, 2071, 'AFT_DPF_COOLDOWN_START_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2073, 1, 2073, 'AFT_DPF_COOLDOWN_END_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2074, 1, 2074, 'AFT_DPF_CLEANING_START_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2075, 1, 2075, 'AFT_DPF_CLEANING_END_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2076, 1, 2076, 'AFT_DPF_ABSENCE_PARAMETER_2076', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (2544, 1, 2544, 'AFT_DPF_ABSENCE_PARAMETER_2544', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16170, 1, 16170, 'AFT_DPF_ABSENCE_PARAMETER_16170', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4521985, 1, 4521985, 'AFT_DPF_ABSENCE_EVENT_1_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4521986, 1, 4521986, 'AFT_DPF_ABSENCE_EVENT_1_DURATION', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4521987, 1, 4521987, 'AFT_DPF_ABSENCE_EVENT_2_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4521988, 1, 4521988, 'AFT_DPF_ABSENCE_EVENT_2_DURATION', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4521989, 1, 4521989, 'AFT_DPF_ABSENCE_EVENT_3_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4521990, 1, 4521990, 'AFT_DPF_ABSENCE_EVENT_3_DURATION', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4521991, 1, 4521991, 'AFT_DPF_ABSENCE_EVENT_4_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4521992, 1, 4521992, 'AFT_DPF_ABSENCE_EVENT_4_DURATION', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4521993, 1, 4521993, 'AFT_DPF_ABSENCE_EVENT_5_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4521994, 1, 4521994, 'AFT_DPF_ABSENCE_EVENT_5_DURATION', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);

-- The aftertreatment inducement witness test (109): the longest test time (s), its status (a
-- TestStatus number: 0 inactive, 1-4 the most severe, moderate severe, least severe and critical
-- inducement responses, 5 ECM faults, 6 timer expired, 7 no engine speed), its timer (s), and its
-- operation (187, named by the code; known to the ECM by the test's name), which takes the test state
-- (16788037: 0 start, 1 stop), the test mode (0 manual, 1 full), the test time (s), the inducement
-- type and severity and the tool option. The ids are the code's; the witnessed inducement and
-- severity (16801693, 16802069) are enumerations of the configuration.
INSERT INTO Parameters VALUES (187, 1, 187, 'AFT_INDUCEMENT_WITNESS_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827603, 1, 16827603, 'AIT_TEST_MAX_DURATION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827604, 1, 16827604, 'AIT_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827606, 1, 16827606, 'AIT_INDUCEMENT_TYPE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 3, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827607, 1, 16827607, 'AIT_INDUCEMENT_SEVERITY', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 4, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827608, 1, 16827608, 'AIT_TEST_MODE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827609, 1, 16827609, 'AIT_TEST_TIME', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827610, 1, 16827610, 'AIT_TOOL_OPTION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827629, 1, 16827629, 'AIT_TEST_TIMER', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
-- The system monitors (080): the enables and parameters of its two feature monitors (the TIS of
-- 148_ConfigMetadataCaching/data/Sample.pcfg); the part names no ids: these take its range 0x0080nnnn.
INSERT INTO Parameters VALUES (8388610, 1, 8388610, 'IDLE_SHUTDOWN_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8388611, 1, 8388611, 'IDLE_SHUTDOWN_TIME', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 3600, 300, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8388612, 1, 8388612, 'IDLE_SHUTDOWN_TIME_REMAINING', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 3600, 120, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8388626, 1, 8388626, 'ENGINE_PROTECTION_DERATE_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (8388627, 1, 8388627, 'ENGINE_PROTECTION_DERATE_SPEED', 1, NULL, NULL, NULL, 16, 1, 0, 0, '1', 0, 8000, 1800, NULL, NULL, 0);
-- The DEF dosing unit compatibility (108): the dosing units the ECM's calibration allows (array
-- 0x0108, a record of two elements a dosing unit: application identification, certification level)
-- and the dosing unit's information, row r at 0x01080100 + r. The part names no ids: these take its
-- range 0x0108nnnn.
INSERT INTO Parameters VALUES (17301505, 1, 17301505, 'DEF_DOSING_UNIT_CAL_1_APP_ID', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (17301506, 1, 17301506, 'DEF_DOSING_UNIT_CAL_1_CERT_LEVEL', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (17301507, 1, 17301507, 'DEF_DOSING_UNIT_CAL_2_APP_ID', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (17301508, 1, 17301508, 'DEF_DOSING_UNIT_CAL_2_CERT_LEVEL', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (17301509, 1, 17301509, 'DEF_DOSING_UNIT_CAL_3_APP_ID', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (17301510, 1, 17301510, 'DEF_DOSING_UNIT_CAL_3_CERT_LEVEL', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (17301761, 1, 17301761, 'DEF_DOSING_UNIT_APP_ID', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (17301762, 1, 17301762, 'DEF_DOSING_UNIT_CERT_LEVEL', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (17301763, 1, 17301763, 'DEF_DOSING_UNIT_DATASET_REVISION', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (17301764, 1, 17301764, 'DEF_DOSING_UNIT_SW_VERSION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (17301765, 1, 17301765, 'DEF_DOSING_UNIT_SUPPLY_VOLTAGE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '9895938', 0, 32000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (17301766, 1, 17301766, 'DEF_DOSING_UNIT_VARIANT', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (17301767, 1, 17301767, 'DEF_DOSING_UNIT_HW_PART_NUMBER', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 99999999, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (17301768, 1, 17301768, 'DEF_DOSING_UNIT_SW_PART_NUMBER', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 99999999, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (17301769, 1, 17301769, 'DEF_DOSING_UNIT_HW_SERIAL_NUMBER', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 99999999, 0, NULL, NULL, 0);
-- The fuel system performance monitor (069): the engine information (0x00690001-3: engine hours in
-- h, distance in km, serial number), the performance monitor (0x00690101-4: the event counts and
-- the maximum engine speed event in rpm) and the reset (0x00690200, known to the ECM by the
-- feature's name), which takes no argument. The part names no ids: these are in its range.
INSERT INTO Parameters VALUES (6881281, 1, 6881281, 'FSPM_ENGINE_HOURS', 1, NULL, NULL, NULL, 32, 1, 0, 0, '3473409', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6881282, 1, 6881282, 'FSPM_ENGINE_DISTANCE', 1, NULL, NULL, NULL, 32, 1, 0, 0, '11202', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6881283, 1, 6881283, 'FSPM_ENGINE_SERIAL_NUMBER', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 99999999, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6881537, 1, 6881537, 'FSPM_LOW_RAIL_PRESSURE_EVENT_COUNT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6881538, 1, 6881538, 'FSPM_HIGH_RAIL_PRESSURE_EVENT_COUNT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6881539, 1, 6881539, 'FSPM_FUEL_PUMP_PERFORMANCE_EVENT_COUNT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6881540, 1, 6881540, 'FSPM_MAXIMUM_ENGINE_SPEED_EVENT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '1', 0, 8000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6881792, 1, 6881792, 'FUEL_SYSTEM_PERFORMANCE_MONITOR_RESET', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The duty cycle monitor (063): the maps' active regions (array 0x0063), the map's engine speed and
-- torque breakpoints, region times and total time, the monitor's status, the map type and the map
-- (DM02) reset operation. The part names no ids: they take its range 0x0063nnnn.
INSERT INTO Parameters VALUES (6488065, 1, 6488065, 'DCM_ACTIVE_REGION_MAP_1', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6488066, 1, 6488066, 'DCM_ACTIVE_REGION_MAP_2', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6488321, 1, 6488321, 'DCM_MAP_ENGINE_SPEED_AXIS_1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '1', 0, 8000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6488322, 1, 6488322, 'DCM_MAP_ENGINE_SPEED_AXIS_2', 1, NULL, NULL, NULL, 16, 1, 0, 0, '1', 0, 8000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6488323, 1, 6488323, 'DCM_MAP_ENGINE_SPEED_AXIS_3', 1, NULL, NULL, NULL, 16, 1, 0, 0, '1', 0, 8000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6488577, 1, 6488577, 'DCM_MAP_TORQUE_AXIS_1', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6488578, 1, 6488578, 'DCM_MAP_TORQUE_AXIS_2', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6488579, 1, 6488579, 'DCM_MAP_TORQUE_AXIS_3', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6488833, 1, 6488833, 'DCM_MAP_REGION_TIME_1', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6488834, 1, 6488834, 'DCM_MAP_REGION_TIME_2', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6488835, 1, 6488835, 'DCM_MAP_REGION_TIME_3', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6488836, 1, 6488836, 'DCM_MAP_REGION_TIME_4', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6488837, 1, 6488837, 'DCM_MAP_REGION_TIME_5', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6488838, 1, 6488838, 'DCM_MAP_REGION_TIME_6', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6488839, 1, 6488839, 'DCM_MAP_REGION_TIME_7', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6488840, 1, 6488840, 'DCM_MAP_REGION_TIME_8', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6488841, 1, 6488841, 'DCM_MAP_REGION_TIME_9', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6489089, 1, 6489089, 'DCM_MAP_TOTAL_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6489345, 1, 6489345, 'DCM_FEATURE_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6489346, 1, 6489346, 'DCM_MAP_TYPE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (6489601, 1, 6489601, 'DCM_MAP_RESET', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
-- The aftertreatment DPF regeneration analyzer (151): the test's enable, status (a TestStatus
-- number), operation (4285, known to the ECM by the test's name), the monitors it follows that
-- were not here (DPF outlet temperature, engine operating state, coolant temperature), the product
-- id it looks the reference limits up by, the history regeneration log (16803259) and the values
-- it checks, named by the code's ids; the history log's elements, in the table the kernel reads
-- the array 16803259 from (0x65BB): a regeneration a record of eight.
INSERT INTO Parameters VALUES (16805166, 1, 16805166, 'AFT_REGEN_ANALYZER_TEST_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16805168, 1, 16805168, 'AFT_REGEN_ANALYZER_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (4285, 1, 4285, 'AFT_REGEN_ANALYZER', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16796488, 1, 16796488, 'AFT_DPF_OUTLET_TEMPERATURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 800, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16791187, 1, 16791187, 'ENGINE_OPERATING_STATE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 15, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16781707, 1, 16781707, 'ENGINE_COOLANT_TEMPERATURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 210, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16777348, 1, 16777348, 'PRODUCT_ID', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16803259, 1, 16803259, 'AFT_HISTORY_REGENERATION_LOG', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16804571, 1, 16804571, 'AFT_START_DOC_INLET_TEMPERATURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16804569, 1, 16804569, 'AFT_MAX_DPF_OUT_TEMPERATURE_DURING', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16804568, 1, 16804568, 'AFT_MAX_DPF_DELTA_PRESSURE_DURING', 1, NULL, NULL, NULL, 16, 1, 0, 0, '11201', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16825958, 1, 16825958, 'AFT_DOCD_CALCULATION_VALUE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754049, 1, 1706754049, 'AFT_HISTORY_REGEN_LOG_1_ECM_RUN_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754050, 1, 1706754050, 'AFT_HISTORY_REGEN_LOG_1_START_DOC_INLET_TEMP', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754051, 1, 1706754051, 'AFT_HISTORY_REGEN_LOG_1_MAX_DPF_OUT_TEMP', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754052, 1, 1706754052, 'AFT_HISTORY_REGEN_LOG_1_MAX_DOC_OUT_TEMP', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754053, 1, 1706754053, 'AFT_HISTORY_REGEN_LOG_1_ECM_REAL_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754054, 1, 1706754054, 'AFT_HISTORY_REGEN_LOG_1_START_SOOT_FILL', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754055, 1, 1706754055, 'AFT_HISTORY_REGEN_LOG_1_END_SOOT_FILL', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754056, 1, 1706754056, 'AFT_HISTORY_REGEN_LOG_1_MAX_DPF_DELTA', 1, NULL, NULL, NULL, 8, 1, 0, 0, '11201', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754057, 1, 1706754057, 'AFT_HISTORY_REGEN_LOG_2_ECM_RUN_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754058, 1, 1706754058, 'AFT_HISTORY_REGEN_LOG_2_START_DOC_INLET_TEMP', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754059, 1, 1706754059, 'AFT_HISTORY_REGEN_LOG_2_MAX_DPF_OUT_TEMP', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754060, 1, 1706754060, 'AFT_HISTORY_REGEN_LOG_2_MAX_DOC_OUT_TEMP', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754061, 1, 1706754061, 'AFT_HISTORY_REGEN_LOG_2_ECM_REAL_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754062, 1, 1706754062, 'AFT_HISTORY_REGEN_LOG_2_START_SOOT_FILL', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754063, 1, 1706754063, 'AFT_HISTORY_REGEN_LOG_2_END_SOOT_FILL', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754064, 1, 1706754064, 'AFT_HISTORY_REGEN_LOG_2_MAX_DPF_DELTA', 1, NULL, NULL, NULL, 8, 1, 0, 0, '11201', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754065, 1, 1706754065, 'AFT_HISTORY_REGEN_LOG_3_ECM_RUN_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754066, 1, 1706754066, 'AFT_HISTORY_REGEN_LOG_3_START_DOC_INLET_TEMP', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754067, 1, 1706754067, 'AFT_HISTORY_REGEN_LOG_3_MAX_DPF_OUT_TEMP', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754068, 1, 1706754068, 'AFT_HISTORY_REGEN_LOG_3_MAX_DOC_OUT_TEMP', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 1000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754069, 1, 1706754069, 'AFT_HISTORY_REGEN_LOG_3_ECM_REAL_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754070, 1, 1706754070, 'AFT_HISTORY_REGEN_LOG_3_START_SOOT_FILL', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754071, 1, 1706754071, 'AFT_HISTORY_REGEN_LOG_3_END_SOOT_FILL', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (1706754072, 1, 1706754072, 'AFT_HISTORY_REGEN_LOG_3_MAX_DPF_DELTA', 1, NULL, NULL, NULL, 8, 1, 0, 0, '11201', 0, 100, 0, NULL, NULL, 0);

-- The EDS add-in (155): the ECM's active faults for the EDS web link, their number, then a code and a
-- priority (1 the highest) a fault. The code names no ids: the part's range 0x0155nnnn.
INSERT INTO Parameters VALUES (22347777, 1, 22347777, 'EDS_ACTIVE_FAULT_COUNT', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 3, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (22347778, 1, 22347778, 'EDS_FAULT_1_CODE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 1117, NULL, NULL, 0);
INSERT INTO Parameters VALUES (22347779, 1, 22347779, 'EDS_FAULT_1_PRIORITY', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 3, NULL, NULL, 0);
INSERT INTO Parameters VALUES (22347780, 1, 22347780, 'EDS_FAULT_2_CODE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 2346, NULL, NULL, 0);
INSERT INTO Parameters VALUES (22347781, 1, 22347781, 'EDS_FAULT_2_PRIORITY', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (22347782, 1, 22347782, 'EDS_FAULT_3_CODE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 3714, NULL, NULL, 0);
INSERT INTO Parameters VALUES (22347783, 1, 22347783, 'EDS_FAULT_3_PRIORITY', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 2, NULL, NULL, 0);
-- The factory acceptance test (056): the product, ECM code, calibration version and engine serial
-- number, the key switch, the engine speed setpoint the stages write, the engine speed and SCR
-- temperature they read, and the active fault slots. The part names no ids: its range 0x0056nnnn.
INSERT INTO Parameters VALUES (5636097, 1, 5636097, 'FAT_PRODUCT_ID', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 4021, NULL, NULL, 0);
INSERT INTO Parameters VALUES (5636098, 1, 5636098, 'FAT_ECM_CODE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 1047, NULL, NULL, 0);
INSERT INTO Parameters VALUES (5636099, 1, 5636099, 'FAT_CALIBRATION_VERSION', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 2150, NULL, NULL, 0);
INSERT INTO Parameters VALUES (5636100, 1, 5636100, 'FAT_ENGINE_SERIAL_NUMBER', 1, NULL, NULL, NULL, 32, 1, 0, 0, '', 0, 99999999, 79012345, NULL, NULL, 0);
INSERT INTO Parameters VALUES (5636101, 1, 5636101, 'FAT_KEY_SWITCH', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (5636102, 1, 5636102, 'FAT_ENGINE_SPEED_SETPOINT', 1, NULL, NULL, NULL, 16, 1, 0, 0, '1', 0, 3000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (5636103, 1, 5636103, 'FAT_ENGINE_SPEED', 1, NULL, NULL, NULL, 16, 1, 0, 0, '1', 0, 3000, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (5636104, 1, 5636104, 'FAT_SCR_TEMPERATURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 800, 90, NULL, NULL, 0);
INSERT INTO Parameters VALUES (5636113, 1, 5636113, 'FAT_ACTIVE_FAULT_1', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (5636114, 1, 5636114, 'FAT_ACTIVE_FAULT_2', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (5636115, 1, 5636115, 'FAT_ACTIVE_FAULT_3', 1, NULL, NULL, NULL, 16, 1, 0, 0, '', 0, 65535, 0, NULL, NULL, 0);
-- 151's DOC efficiency log (16825949), in the table the kernel reads it from (0xBE5D, element
-- ids above 0x7FFFFFFF): a record (ECM run time, DOC efficiency) a calculation.
INSERT INTO Parameters VALUES (3193765889, 1, 3193765889, 'AFT_DOCD_LOG_1_ECM_RUN_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3193765890, 1, 3193765890, 'AFT_DOCD_LOG_1_CALCULATION_VALUE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3193765891, 1, 3193765891, 'AFT_DOCD_LOG_2_ECM_RUN_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3193765892, 1, 3193765892, 'AFT_DOCD_LOG_2_CALCULATION_VALUE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3193765893, 1, 3193765893, 'AFT_DOCD_LOG_3_ECM_RUN_TIME', 1, NULL, NULL, NULL, 32, 1, 0, 0, '6', 0, 2147483647, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (3193765894, 1, 3193765894, 'AFT_DOCD_LOG_3_CALCULATION_VALUE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '5', 0, 100, 0, NULL, NULL, 0);
