-- The tables as DictionaryService, SynonymService and AntonymService create them, with a few entries.
CREATE TABLE Dictionary (Word NVARCHAR(255) PRIMARY KEY, Dictionary NVARCHAR(255), Definition TEXT, PartofSpeech NVARCHAR(255));
CREATE TABLE Synonym (Word NVARCHAR(255), Synonym NVARCHAR(255), UNIQUE (Word, Synonym));
CREATE INDEX IX_Synonym ON [Synonym](Word ASC);
CREATE TABLE Antonym (Word NVARCHAR(255), Antonym NVARCHAR(255), UNIQUE (Word, Antonym));
CREATE INDEX IX_Antonym ON [Antonym](Word ASC);
INSERT INTO Dictionary (Word, Dictionary, Definition, PartofSpeech) VALUES
('light', 'Sample', 'That which makes things <b>visible</b>; the opposite of darkness.', 'noun'),
('darkness', 'Sample', 'The absence of light.', 'noun'),
('shepherd', 'Sample', 'One who tends and guards sheep.', 'noun'),
('firmament', 'Sample', 'The vault of the sky.', 'noun');
INSERT INTO Synonym (Word, Synonym) VALUES ('light', 'brightness'), ('light', 'radiance'), ('shepherd', 'herdsman'), ('shepherd', 'pastor');
INSERT INTO Antonym (Word, Antonym) VALUES ('light', 'darkness'), ('darkness', 'light');
