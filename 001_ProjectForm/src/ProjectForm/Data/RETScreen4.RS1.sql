-- RETScreen4.RS1, the reference database (stand-in engine: SQLite; see README). The build runs
-- this script into the program folder. ProjectMapData lists the workbook cells (maps): the grid
-- shows the maps with ShowInGrid, in OrderInGrid order; each map version's column holds the map
-- code of the cell (sheet code, column, four-digit row). ProjectData holds the case studies and
-- ProjectTemplates the templates, one row per project and map, each value tagged with its type
-- (S text, I integer, F real, D date). The views give one row per project for the grid:
-- projectId, helpId, projectOrder, then one column per shown map, as DataManager builds the grid
-- query of a .RET file. The String table translates the window's texts; its row dnsohrew2n3
-- names the languages.
CREATE TABLE ProjectMapData (id INT PRIMARY KEY, name TEXT, OrderInGrid INT, ShowInGrid BIT,
    [Beta public release 2007-08-13] TEXT, [Public release 2008-12-09] TEXT);
CREATE TABLE ProjectData (projectId INT, mapId INT, cellValue TEXT);
CREATE TABLE ProjectTemplates (projectId INT, mapId INT, cellValue TEXT);
CREATE TABLE [String] (id TEXT PRIMARY KEY, English TEXT COLLATE NOCASE, French TEXT);

CREATE VIEW ShowProjectData AS SELECT DISTINCT p.projectId AS projectId,
    (SELECT substr(cellValue, 2) FROM ProjectData WHERE projectId = p.projectId AND mapId = 19) AS helpId,
    (SELECT substr(cellValue, 2) FROM ProjectData WHERE projectId = p.projectId AND mapId = 20) AS projectOrder,
    (SELECT substr(cellValue, 2) FROM ProjectData WHERE projectId = p.projectId AND mapId = 1) AS projectName,
    (SELECT substr(cellValue, 2) FROM ProjectData WHERE projectId = p.projectId AND mapId = 2) AS type,
    (SELECT substr(cellValue, 2) FROM ProjectData WHERE projectId = p.projectId AND mapId = 3) AS projectLocation,
    (SELECT substr(cellValue, 2) FROM ProjectData WHERE projectId = p.projectId AND mapId = 4) AS climateDataLocation,
    (SELECT substr(cellValue, 2) FROM ProjectData WHERE projectId = p.projectId AND mapId = 5) AS PreparedFor,
    (SELECT substr(cellValue, 2) FROM ProjectData WHERE projectId = p.projectId AND mapId = 6) AS PreparedBy,
    (SELECT substr(cellValue, 2) FROM ProjectData WHERE projectId = p.projectId AND mapId = 7) AS dateMod,
    (SELECT substr(cellValue, 2) FROM ProjectData WHERE projectId = p.projectId AND mapId = 8) AS language3Translate
    FROM ProjectData AS p;

CREATE VIEW ShowTemplateData AS SELECT DISTINCT p.projectId AS projectId,
    (SELECT substr(cellValue, 2) FROM ProjectTemplates WHERE projectId = p.projectId AND mapId = 19) AS helpId,
    (SELECT substr(cellValue, 2) FROM ProjectTemplates WHERE projectId = p.projectId AND mapId = 20) AS projectOrder,
    (SELECT substr(cellValue, 2) FROM ProjectTemplates WHERE projectId = p.projectId AND mapId = 1) AS projectName,
    (SELECT substr(cellValue, 2) FROM ProjectTemplates WHERE projectId = p.projectId AND mapId = 2) AS type,
    (SELECT substr(cellValue, 2) FROM ProjectTemplates WHERE projectId = p.projectId AND mapId = 3) AS projectLocation,
    (SELECT substr(cellValue, 2) FROM ProjectTemplates WHERE projectId = p.projectId AND mapId = 4) AS climateDataLocation,
    (SELECT substr(cellValue, 2) FROM ProjectTemplates WHERE projectId = p.projectId AND mapId = 5) AS PreparedFor,
    (SELECT substr(cellValue, 2) FROM ProjectTemplates WHERE projectId = p.projectId AND mapId = 6) AS PreparedBy,
    (SELECT substr(cellValue, 2) FROM ProjectTemplates WHERE projectId = p.projectId AND mapId = 7) AS dateMod,
    (SELECT substr(cellValue, 2) FROM ProjectTemplates WHERE projectId = p.projectId AND mapId = 8) AS language3Translate
    FROM ProjectTemplates AS p;

INSERT INTO ProjectMapData VALUES
(1, 'projectName', 1, 1, 'INTF0010', 'INTF0010'),
(2, 'type', 2, 1, 'INTF0012', 'INTF0012'),
(3, 'projectLocation', 3, 1, 'INTF0014', 'INTF0014'),
(4, 'climateDataLocation', 4, 1, 'INTF0016', 'INTF0016'),
(5, 'PreparedFor', 5, 1, 'INTF0018', 'INTF0018'),
(6, 'PreparedBy', 6, 1, 'INTF0020', 'INTF0020'),
(7, 'dateMod', 7, 1, 'INTF0022', 'INTF0022'),
(8, 'language3Translate', 8, 1, 'INTF0024', 'INTF0024'),
(9, 'capacity', NULL, 0, 'MODE0640', 'MODE0649'),
(10, 'initialCost', NULL, 0, 'CSTE0020', 'CSTE0020'),
(19, 'helpId', NULL, 0, '', ''),
(20, 'projectOrder', NULL, 0, '', '');

INSERT INTO [String] VALUES
('dnsohrew2n3', 'English', 'French'),
('caseStudies', 'Case studies', 'Études de cas'),
('userDef', 'User-defined projects', 'Projets définis par l''utilisateur'),
('template', 'Templates', 'Modèles'),
('ToolbarName', 'RETScreen - Projects', 'RETScreen - Projets'),
('Apply', 'Apply', 'Appliquer'),
('help', 'Help', 'Aide'),
('print', 'Print', 'Imprimer'),
('cancel', 'Cancel', 'Annuler'),
('delete', 'Delete', 'Supprimer'),
('ok', 'OK', 'OK'),
('browse', 'Browse', 'Parcourir'),
('New', 'New', 'Nouveau'),
('View', 'View', 'Affichage'),
('gridline', 'Gridlines', 'Quadrillage'),
('project', 'project', 'projet'),
('continueMsg', 'Do you want to continue?', 'Voulez-vous continuer?'),
('saveChanges', 'Save the changes to the current project', 'Enregistrer les modifications du projet'),
('projectName', 'Project name', 'Nom du projet'),
('type', 'Type', 'Type'),
('projectLocation', 'Project location', 'Lieu du projet'),
('climateDataLocation', 'Climate data location', 'Lieu des données climatiques'),
('PreparedFor', 'Prepared for', 'Préparé pour'),
('PreparedBy', 'Prepared by', 'Préparé par'),
('dateMod', 'Date modified', 'Date de modification'),
('language3Translate', 'Language', 'Langue'),
('English', 'English', 'Anglais'),
('French', 'French', 'Français'),
('power', 'Power', 'Électricité'),
('heating', 'Heating', 'Chauffage'),
('windFarm', 'Wind farm', 'Parc éolien'),
('heatingTemplate', 'Heating project', 'Projet de chauffage'),
('powerTemplate', 'Power project', 'Projet d''électricité');

INSERT INTO ProjectData VALUES
(1, 1, 'SWind farm'),
(1, 2, 'SPower'),
(1, 3, 'SCanada'),
(1, 4, 'STimmins'),
(1, 5, 'SCity of Timmins'),
(1, 6, 'SRETScreen'),
(1, 7, 'D39800'),
(1, 8, 'SEnglish'),
(1, 9, 'F1500'),
(1, 10, 'I2500000'),
(1, 19, 'I6000101'),
(1, 20, 'I1'),
(2, 1, 'SChaufferie au bois'),
(2, 2, 'SHeating'),
(2, 3, 'SFrance'),
(2, 4, 'SLyon'),
(2, 5, 'SVille de Lyon'),
(2, 6, 'SRETScreen'),
(2, 7, 'D39810'),
(2, 8, 'SFrench'),
(2, 9, 'F800'),
(2, 10, 'I450000'),
(2, 19, 'I6000102'),
(2, 20, 'I2');

INSERT INTO ProjectTemplates VALUES
(10, 1, 'SPower project'),
(10, 2, 'SPower'),
(10, 3, 'S'),
(10, 4, 'S'),
(10, 5, 'S'),
(10, 6, 'S'),
(10, 7, 'D39800'),
(10, 8, 'SEnglish'),
(10, 9, 'F0'),
(10, 10, 'I0'),
(10, 19, 'I6000201'),
(10, 20, 'I1'),
(11, 1, 'SProjet de chauffage'),
(11, 2, 'SHeating'),
(11, 3, 'S'),
(11, 4, 'S'),
(11, 5, 'S'),
(11, 6, 'S'),
(11, 7, 'D39800'),
(11, 8, 'SFrench'),
(11, 9, 'F0'),
(11, 10, 'I0'),
(11, 19, 'I6000202'),
(11, 20, 'I2');
