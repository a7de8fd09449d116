-- Baza danych Sklep: produkty, nabywcy i ich zamówienia.
CREATE TABLE Produkty (
	Identyfikator INT PRIMARY KEY,
	Nazwa NVARCHAR(50),
	Cena FLOAT,
	Opis NVARCHAR(200));

CREATE TABLE Nabywcy (
	Identyfikator INT PRIMARY KEY,
	Nazwa NVARCHAR(50),
	Adres NVARCHAR(100),
	NIP NVARCHAR(13),
	Login NVARCHAR(20),
	Haslo NVARCHAR(20));

CREATE TABLE Zamowienia (
	Identyfikator INT PRIMARY KEY,
	NabywcaID INT,
	ProduktID INT,
	Ilosc INT,
	Rabat FLOAT,
	Data DATETIME,
	Stan INT);

INSERT INTO Produkty VALUES (1, 'Klawiatura', 89.9, 'Klawiatura USB z polskimi znakami');
INSERT INTO Produkty VALUES (2, 'Mysz', 39.5, 'Mysz optyczna, trzy przyciski');
INSERT INTO Produkty VALUES (3, 'Monitor', 749, 'Monitor 24 cale');
INSERT INTO Produkty VALUES (4, 'Drukarka', 459, 'Drukarka laserowa');

INSERT INTO Nabywcy VALUES (1, 'Żółw i Syn s.c.', 'ul. Długa 5, 87-100 Toruń', '879-123-45-67', 'zolw', 'tajne');
INSERT INTO Nabywcy VALUES (2, 'Biuro Kowalski', 'ul. Krótka 2, 00-950 Warszawa', '526-000-11-22', 'kowalski', 'haslo');

INSERT INTO Zamowienia VALUES (1, 1, 2, 10, 0, '2026-11-02', 1);
INSERT INTO Zamowienia VALUES (2, 2, 3, 1, 0.05, '2026-11-20', 1);
