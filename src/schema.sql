-- The machine's local database; the start runs this when the file is missing.
CREATE TABLE IF NOT EXISTS ProcessDataEntity (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    ProcessId TEXT,
    UnitId TEXT,
    ProcessStartTime TEXT,
    ProcessEndTime TEXT NULL,
    ProcessResult INTEGER
);

-- The last clear time of each parts counter ("Process" the total, "Batch" the batch).
CREATE TABLE IF NOT EXISTS ProcessCountClearEntity (
    Name TEXT PRIMARY KEY,
    ClearTime TEXT
);
