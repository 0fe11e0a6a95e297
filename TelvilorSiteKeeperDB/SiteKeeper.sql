-- The SiteKeeper database: the event log, device passwords and the admin password.
-- The program creates SiteKeeper.db from this file when the database is missing.
CREATE TABLE LogEvent (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    CreateTime DATETIME NOT NULL,
    Description TEXT,
    Severity INTEGER NOT NULL DEFAULT 0,
    IP TEXT,
    EventType TEXT,
    EventGroup TEXT,
    Read INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE DevicePasswords (
    IP TEXT PRIMARY KEY,
    Password TEXT
);

CREATE TABLE Users (
    Role TEXT PRIMARY KEY,
    Password TEXT
);

INSERT INTO Users (Role, Password) VALUES ('ADMIN', 'admin');
