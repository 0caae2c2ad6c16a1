-- A .RET project file: a zip archive holding this project database (stand-in engine: SQLite).
-- ProjectData holds one row per project and map (see RETScreen4.RS1.sql), Parameter the project
-- count. To make one:  sqlite3 Project.db < Project.RET.sql && python3 -m zipfile -c My.ret Project.db
CREATE TABLE ProjectData (projectId INT, mapId INT, cellValue TEXT);
CREATE TABLE Parameter (name TEXT, [Value] INT);
INSERT INTO Parameter VALUES ('projectCount', 3);

INSERT INTO ProjectData VALUES
(1, 1, 'SSolar park'),
(1, 2, 'SPower'),
(1, 3, 'SOttawa'),
(1, 4, 'SOttawa'),
(1, 5, 'SClient A'),
(1, 6, 'SMe'),
(1, 7, 'D39900.5'),
(1, 8, 'SEnglish'),
(1, 9, 'F50'),
(1, 10, 'I75000'),
(1, 19, 'I6000301'),
(2, 1, 'SSchool heating'),
(2, 2, 'SHeating'),
(2, 3, 'SMontreal'),
(2, 4, 'SMontreal'),
(2, 5, 'SClient B'),
(2, 6, 'SMe'),
(2, 7, 'D39910.5'),
(2, 8, 'SEnglish'),
(2, 9, 'F200'),
(2, 10, 'I90000'),
(2, 19, 'I6000302'),
(3, 1, 'SParc éolien de Gaspé'),
(3, 2, 'SPower'),
(3, 3, 'SGaspé'),
(3, 4, 'SGaspé'),
(3, 5, 'SClient C'),
(3, 6, 'SMoi'),
(3, 7, 'D39920.5'),
(3, 8, 'SFrench'),
(3, 9, 'F3000'),
(3, 10, 'I5000000'),
(3, 19, 'I6000303');
