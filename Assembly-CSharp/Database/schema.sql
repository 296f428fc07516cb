-- Schema of the command database of the IOS / NX-OS router simulator, one for every product (Database/IOS,
-- Database/NXOS). The columns are the non-ignored public properties of SimCommandObject.cs,
-- SimCommandInfoObject.cs and SimulatorInfo.cs; booleans are INTEGER 0/1. The stand-in for SimpleSQL
-- (stubs/SimpleSQL.cs) runs this file, then inserts each folder's <Table>.json rows, to make a missing
-- working database.
--
-- Defaults follow the classes' constructors. They matter for SQL.sql_cmd_insert, which gives only
-- valid_modes, command and linkedCommandTrails: the queries test isFeature = 0 / isExpression = 1, which a
-- NULL would never pass.

CREATE TABLE SimCommandObject (
    id                  INTEGER PRIMARY KEY,
    version             TEXT DEFAULT '100',
    valid_modes         TEXT,
    command             TEXT,
    linkedCommandTrails TEXT,
    isFeature           INTEGER NOT NULL DEFAULT 0,
    isExpression        INTEGER NOT NULL DEFAULT 0,
    extra               TEXT
);

CREATE TABLE SimCommandInfoObject (
    id                  INTEGER PRIMARY KEY,
    version             TEXT DEFAULT '100',
    command_trail       TEXT,
    description         TEXT,
    deviceSupport       TEXT DEFAULT 'router|switch',
    function_name       TEXT,
    function_parameters TEXT,
    extra               TEXT,
    worksInDemo         INTEGER NOT NULL DEFAULT 1
);

CREATE TABLE SimulatorInfo (
    id                              INTEGER PRIMARY KEY,
    version                         TEXT,
    ethernetInterfaces              TEXT,
    ethernetInterfacesSwitch        TEXT,
    gigabitEthernetInterfaces       TEXT,
    gigabitEthernetInterfacesSwitch TEXT,
    gigabitEthernetInterfacesRouter TEXT,
    serialInterfaces                TEXT,
    operatingSystem                 TEXT,
    appName                         TEXT
);
