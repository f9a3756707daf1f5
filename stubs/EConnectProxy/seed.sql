-- Stand-in for the QI server (EConnectProxy library): sample database, invented data.
-- One table (or view) per dataset ID, one column per field ID; tables starting with "_" are the
-- stand-in's own. Build with TEConnect.Seed(file) or: sqlite3 qi.db < seed.sql
BEGIN;

-- Login: server name and port, users (password, Windows login).
CREATE TABLE "_server" (name TEXT COLLATE NOCASE, port TEXT);
INSERT INTO "_server" VALUES ('localhost', '6001');
CREATE TABLE "_users" (name TEXT COLLATE NOCASE, password TEXT, winlogin TEXT COLLATE NOCASE);
INSERT INTO "_users" VALUES ('eva', 'tajne', 'root'), ('petr', 'heslo', 'petr');

-- Value lists for macro 8118160,10 (action states).
CREATE TABLE "_fieldvalues" (dsid TEXT, field TEXT, value TEXT, label TEXT, ord INTEGER);
INSERT INTO "_fieldvalues" VALUES
  ('8118112,10', '8118130,10', '0', 'Nezahájeno', 1),
  ('8118112,10', '8118130,10', '1', 'Zahájeno', 2),
  ('8118112,10', '8118130,10', '2', 'Ukončeno', 3);

-- E-mails filed by macro 8119491,10 and their attachments.
CREATE TABLE "_emails" (ic INTEGER, u INTEGER, IdentZpravy TEXT, AdrOdes TEXT, Komu TEXT, Kopie TEXT, Skryta TEXT,
  AdrOdpoved TEXT, DatOdes TEXT, DatVytv TEXT, DruhKom TEXT, FormatTextu TEXT, HTMLText TEXT, IdentOdes TEXT, Predmet TEXT,
  TextZpravy TEXT, EmailEntryID TEXT, PrenasetPrilohy TEXT, Poznamka TEXT, PersonID TEXT, OrgID TEXT, ActionID TEXT,
  DocumentID TEXT, DataVersion TEXT);
CREATE TABLE "_attachments" (email_ic INTEGER, email_u INTEGER, key TEXT, filename TEXT, content BLOB, inline INTEGER);

-- Persons; "8080841,10.ic_b"/".u_b" = the organisation the person is a member of.
CREATE TABLE "8080838,10" (ic INTEGER, u INTEGER, "8081031,10" TEXT COLLATE NOCASE, "8080977,10" TEXT COLLATE NOCASE,
  "8080851,10" TEXT COLLATE NOCASE, "8080850,10" TEXT COLLATE NOCASE, "8080852,10" TEXT COLLATE NOCASE,
  "8116863,10" TEXT COLLATE NOCASE, "8080841,10.ic_b" INTEGER, "8080841,10.u_b" INTEGER);
INSERT INTO "8080838,10" VALUES
  (101, 10, 'Jan Novák', 'Ing. Jan Novák', 'Brno', 'Lidická 21', '602 00', 'jan.novak@alfa.cz', 201, 10),
  (102, 10, 'Petra Svobodová', 'Mgr. Petra Svobodová, Ph.D.', 'Ostrava', 'Hlavní třída 7', '708 00', 'petra.svobodova@beta.cz', 202, 10),
  (103, 10, 'Karel Dvořák', 'Karel Dvořák', 'Plzeň', 'Klatovská 110', '301 00', 'karel.dvorak@gama.cz', NULL, NULL);

-- Organisations, one row per organisation and per branch (branch key "13973060,10.ic"/".u").
CREATE TABLE "_orgs" (ic INTEGER, u INTEGER, "8118104,10" TEXT COLLATE NOCASE, "8118105,10" TEXT COLLATE NOCASE,
  "8118115,10" TEXT COLLATE NOCASE, "8118116,10" TEXT COLLATE NOCASE, "8118103,10" TEXT COLLATE NOCASE,
  "8118106,10" TEXT COLLATE NOCASE, "13973778,10" TEXT COLLATE NOCASE, "13973060,10.ic" INTEGER, "13973060,10.u" INTEGER);
INSERT INTO "_orgs" VALUES
  (201, 10, 'Alfa s.r.o.', 'Praha', 'Vinohradská 12', '120 00', 'ALFA', 'info@alfa.cz', NULL, NULL, NULL),
  (201, 10, 'Alfa s.r.o.', 'Brno', 'Kounicova 5', '602 00', 'ALFA', NULL, 'Alfa - pobočka Brno', 211, 10),
  (202, 10, 'Beta a.s.', 'Ostrava', 'Nádražní 44', '702 00', 'BETA', 'info@beta.cz', NULL, NULL, NULL),
  (203, 10, 'Gama spol.', 'Plzeň', 'Americká 8', '301 00', 'GAMA', NULL, NULL, NULL, NULL);
-- Organisations dataset: each row once per member person ("8118080,10.ic_a"/".u_a").
CREATE VIEW "8118062,10" AS SELECT o.*, p.ic AS "8118080,10.ic_a", p.u AS "8118080,10.u_a"
  FROM "_orgs" o LEFT JOIN "8080838,10" p ON p."8080841,10.ic_b" = o.ic AND p."8080841,10.u_b" = o.u;

-- Contact connections: subject ic_a/u_a, kind "26567377,10", address "26567379,10", subject type "8129803,10"
-- (1 person, 2 org), the person's org "26567390,10.*"/"26567425,10", branch "26567403,10.*"/"26567426,10".
CREATE TABLE "26567375,10" (ic INTEGER, u INTEGER, ic_a INTEGER, u_a INTEGER, ic_b INTEGER, u_b INTEGER,
  "26567377,10" TEXT COLLATE NOCASE, "26567379,10" TEXT COLLATE NOCASE, "8129803,10" INTEGER, "26567393,10" TEXT COLLATE NOCASE,
  "26567390,10.ic" INTEGER, "26567390,10.u" INTEGER, "26567425,10" TEXT COLLATE NOCASE,
  "26567403,10.ic" INTEGER, "26567403,10.u" INTEGER, "26567426,10" TEXT COLLATE NOCASE,
  "26567381,10" TEXT COLLATE NOCASE, "26567439,10" TEXT COLLATE NOCASE);
INSERT INTO "26567375,10" VALUES
  (501, 10, 101, 10, 8469, 10, 'e-mail', 'jan.novak@alfa.cz', 1, 'Jan Novák', 201, 10, 'Alfa s.r.o.', 211, 10, 'Alfa - pobočka Brno', NULL, 'obchodní ředitel'),
  (502, 10, 102, 10, 8469, 10, 'e-mail', 'petra.svobodova@beta.cz', 1, 'Petra Svobodová', 202, 10, 'Beta a.s.', NULL, NULL, NULL, NULL, 'účetní'),
  (503, 10, 103, 10, 8469, 10, 'e-mail', 'karel.dvorak@gama.cz', 1, 'Karel Dvořák', NULL, NULL, NULL, NULL, NULL, NULL, 'soukromá adresa', NULL),
  (504, 10, 201, 10, 8469, 10, 'e-mail', 'info@alfa.cz', 2, 'Alfa s.r.o.', NULL, NULL, 'Alfa s.r.o.', NULL, NULL, NULL, 'obecná adresa', NULL),
  (505, 10, 202, 10, 8469, 10, 'e-mail', 'info@beta.cz', 2, 'Beta a.s.', NULL, NULL, 'Beta a.s.', NULL, NULL, NULL, NULL, NULL),
  (506, 10, 101, 10, 8469, 10, 'telefon', '+420 603 123 456', 1, 'Jan Novák', 201, 10, 'Alfa s.r.o.', NULL, NULL, NULL, 'mobil', NULL);

-- Actions; "popis" is the description macro 17153014,10 returns (304 has a literal % in its name).
CREATE TABLE "8118112,10" (ic INTEGER, u INTEGER, "8118124,10" TEXT COLLATE NOCASE, "8118125,10" TEXT COLLATE NOCASE,
  "8118130,10" INTEGER, "8118127,10" TEXT, "8118126,10" TEXT, "8118129,10" TEXT, "8118128,10" TEXT,
  "8118118,10.ic_b" INTEGER, "8118118,10.u_b" INTEGER, "8118131,10" TEXT COLLATE NOCASE, popis TEXT);
INSERT INTO "8118112,10" VALUES
  (301, 10, 'Dodávka serverů', 'AK-2024-001', 2, '2024-01-15 00:00:00', '2024-02-28 00:00:00', '2024-01-16 09:00:00', '2024-02-26 16:30:00',
   201, 10, 'Alfa s.r.o.', 'Dodávka a instalace dvou serverů do sídla v Praze.'),
  (302, 10, 'Školení uživatelů QI', 'AK-2024-002', 1, '2024-03-01 00:00:00', '2024-06-30 00:00:00', '2024-03-04 08:00:00', NULL,
   201, 10, 'Alfa s.r.o.', '{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 \b \u352?kolen\u237?\b0  pro 12 u\u382?ivatel\u367?, t\u345?i bloky po 4 hodin\u225?ch.\par}'),
  (303, 10, 'Roční servisní smlouva', 'AK-2024-003', 0, '2024-07-01 00:00:00', '2025-06-30 00:00:00', NULL, NULL,
   202, 10, 'Beta a.s.', 'Návrh smlouvy čeká na schválení.'),
  (304, 10, 'Sleva 10% na servis', 'AK_2024_004', 1, '2024-04-01 00:00:00', '2024-12-31 00:00:00', '2024-04-02 10:00:00', NULL,
   203, 10, 'Gama spol.', NULL);

-- Documents; "11187782,10" = 1 for a type the plug-in supports.
CREATE TABLE "2173116,10" (ic INTEGER, u INTEGER, "2173118,10" TEXT COLLATE NOCASE, "11187780,10" TEXT COLLATE NOCASE,
  "11187782,10" INTEGER, "11182070,10" TEXT, "11182071,10" TEXT COLLATE NOCASE, "11182069,10" TEXT COLLATE NOCASE,
  "11182072,10" TEXT COLLATE NOCASE, "11988538,10" TEXT COLLATE NOCASE);
INSERT INTO "2173116,10" VALUES
  (401, 10, 'FV-2024-0012', 'Faktura vydaná', 1, '2024-02-27 10:15:00', 'eva', 'Alfa s.r.o.', 'OBJ-7781', '2024001201'),
  (402, 10, 'FP-2024-0105', 'Faktura přijatá', 1, '2024-03-11 14:02:00', 'petr', 'Beta a.s.', '2024/0456', '20240456'),
  (403, 10, 'OBJ-2024-0033', 'Objednávka vydaná', 1, '2024-04-03 09:30:00', 'eva', 'Gama spol.', NULL, NULL),
  (404, 10, 'INV-2024-0002', 'Inventurní doklad', 0, '2024-04-05 08:00:00', 'petr', NULL, NULL, NULL);

-- Contact search: ic/u = the person's key, name, titles, town, birth date, connection code.
CREATE TABLE "12540862,10" (ic INTEGER, u INTEGER, "12540866,10" TEXT COLLATE NOCASE, "12540981,10" TEXT COLLATE NOCASE,
  "12540867,10" TEXT COLLATE NOCASE, "12540932,10" TEXT COLLATE NOCASE, "12540870,10" TEXT, "12541004,10" TEXT COLLATE NOCASE);
INSERT INTO "12540862,10" VALUES
  (101, 10, 'Ing.', 'Jan Novák', NULL, 'Brno', '1978-05-12', 'jan.novak@alfa.cz'),
  (102, 10, 'Mgr.', 'Petra Svobodová', 'Ph.D.', 'Ostrava', '1985-11-03', 'petra.svobodova@beta.cz'),
  (103, 10, NULL, 'Karel Dvořák', NULL, 'Plzeň', '1969-02-20', 'karel.dvorak@gama.cz');

-- Contact detail, keyed by ic_b/u_b = the person's key (fields DuplicityForm copies to Outlook).
CREATE TABLE "12498942,10" (ic INTEGER, u INTEGER, ic_b INTEGER, u_b INTEGER, "12498945,10" TEXT, "12498944,10" TEXT,
  "12498948,10" TEXT, "12498946,10" TEXT, "12498947,10" TEXT, "12499782,10" TEXT, "12498954,10" TEXT, "12499814,10" TEXT,
  "12499271,10" TEXT, "12499272,10" TEXT, "12499273,10" TEXT, "12499370,10" TEXT, "12499365,10" TEXT, "12499372,10" TEXT,
  "12499363,10" TEXT, "12499342,10" TEXT, "12499292,10" TEXT, "12499296,10" TEXT, "12499294,10" TEXT, "12499336,10" TEXT,
  "12499338,10" TEXT, "12499340,10" TEXT, "12514528,10" TEXT, "12514529,10" TEXT, "12514530,10" TEXT, "12514531,10" TEXT,
  "12514532,10" TEXT, "12498949,10" TEXT, "16116148,10" TEXT);
INSERT INTO "12498942,10" (ic, u, ic_b, u_b, "12498945,10", "12498944,10", "12498946,10", "12498947,10", "12499782,10",
  "12498954,10", "12499814,10", "12499271,10", "12499272,10", "12499370,10", "12499372,10", "12499340,10",
  "12514528,10", "12514529,10", "12514530,10", "12514531,10", "12514532,10") VALUES
  (601, 10, 101, 10, 'Jan', 'Novák', 'Ing.', NULL, 'Alfa s.r.o.', 'Jan Novák', 'obchodní ředitel', 'jan.novak@alfa.cz',
   'novak.jan@seznam.cz', '+420 541 000 111', '+420 603 123 456', '+420 541 000 112', 'Lidická 21', 'Brno', 'Brno-město', '602 00', 'Česká republika'),
  (602, 10, 102, 10, 'Petra', 'Svobodová', 'Mgr.', 'Ph.D.', 'Beta a.s.', 'Petra Svobodová', 'účetní', 'petra.svobodova@beta.cz',
   NULL, '+420 596 000 222', '+420 731 222 333', NULL, 'Hlavní třída 7', 'Ostrava', 'Ostrava-město', '708 00', 'Česká republika'),
  (603, 10, 103, 10, 'Karel', 'Dvořák', NULL, NULL, NULL, 'Karel Dvořák', NULL, 'karel.dvorak@gama.cz',
   NULL, NULL, '+420 777 444 555', NULL, 'Klatovská 110', 'Plzeň', 'Plzeň-město', '301 00', 'Česká republika');

-- Binding of QI subjects to Outlook contacts (SendContactToOutlook inserts ic_b/u_b).
CREATE TABLE "7769646,10" (ic INTEGER, u INTEGER, ic_b INTEGER, u_b INTEGER);

COMMIT;
