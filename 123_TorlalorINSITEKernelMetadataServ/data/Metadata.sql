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
-- name. Its monitors: engine speed (above), the SCR intake temperature and the elapsed test time.
INSERT INTO Parameters VALUES (5439489, 1, 5439489, 'AFT_SCR_SYSTEM_CLEANING_TEST_ENABLE', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 1, NULL, NULL, 0);
INSERT INTO Parameters VALUES (5439490, 1, 5439490, 'AFT_SCR_SYSTEM_CLEANING_TEST_STATUS', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 255, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (5439491, 1, 5439491, 'AFT_SCR_SYSTEM_CLEANING_TEST', 1, NULL, NULL, NULL, 8, 1, 0, 0, '', 0, 1, 0, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16817528, 1, 16817528, 'AFTERTREATMENT_SCR_INTAKE_TEMPERATURE', 1, NULL, NULL, NULL, 16, 1, 0, 0, '3', -40, 800, 350, NULL, NULL, 0);
INSERT INTO Parameters VALUES (16827724, 1, 16827724, 'ELAPSED_TEST_TIME', 1, NULL, NULL, NULL, 16, 1, 0, 0, '6', 0, 65535, 0, NULL, NULL, 0);
