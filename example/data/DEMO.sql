CREATE TABLE Utilisateurs (Utilisateur NVARCHAR(50), MotDePasse NVARCHAR(50));
INSERT INTO Utilisateurs VALUES ('admin', 'admin');

CREATE TABLE ParametresSociete (Ide INT, NomAbrege NVARCHAR(20), Denomination NVARCHAR(100), NumSerie INT, ModulesActives NVARCHAR(100));
INSERT INTO ParametresSociete VALUES (1, 'DEMO', 'Démo Négoce SARL', 1001, 'VENTES;ACHATS;STOCKS');

CREATE TABLE Options (Ide INT, NombreDecimalesPU SMALLINT, NombreDecimalesQu SMALLINT, NombreDecimalesDeviseReference SMALLINT);
INSERT INTO Options VALUES (1, 4, 2, 2);

CREATE TABLE Clients (Code NVARCHAR(10), Nom NVARCHAR(100), Ville NVARCHAR(50));
INSERT INTO Clients VALUES
  ('C001', 'Boulangerie Martin', 'Lyon'),
  ('C002', 'Garage du Centre', 'Nantes'),
  ('C003', 'Librairie Papier', 'Lille');

-- Payee: the invoice is paid; Avoir: a credit note rather than an invoice.
CREATE TABLE Factures (Numero NVARCHAR(10), CodeClient NVARCHAR(10), DateFacture DATETIME, Quantite INT, MontantHT FLOAT, Payee BIT, Avoir BIT);
INSERT INTO Factures VALUES
  ('F26-001', 'C001', '2026-01-12 00:00:00', 12, 1250.5, 1, 0),
  ('F26-002', 'C002', '2026-02-03 00:00:00', 3, 3420, 1, 0),
  ('F26-003', 'C001', '2026-03-18 00:00:00', 40, 15890.75, 0, 0),
  ('F26-004', 'C003', '2026-04-02 00:00:00', 7, 845.2, 1, 0),
  ('F26-005', 'C002', '2026-05-27 00:00:00', 1, 199.99, 0, 0),
  ('A26-001', 'C001', '2026-06-10 00:00:00', 2, -120, 1, 1)
