-- No concordance tables: the program builds each translation's concordance on its first load.
PRAGMA user_version = 1;
