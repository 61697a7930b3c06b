-- PARAMETERS: @companyId, @documentType, @runningNumberType, @isDelete, @documentDate, @runningNumber, @documentSerialNoPrefix
-- The counter of one company and document type in DocumentSerialTicket, one row per RunningNumberType
-- period taken from @documentDate (today when NULL): Default (0) has no period, ByYear (2) and
-- ByYearMonth (1) the year, ByMonth (3) the year and month, ByDay (4) the year, month and day.
-- Withholding tax (document type 6) is always counted ByMonth, whatever @runningNumberType is.
-- RunningNumber holds the last number used.
--   @isDelete false, no @runningNumber: takes the next number and returns it (the row starts at 0).
--   @isDelete false, @runningNumber:    stores that number as the last one used and returns the next.
--   @isDelete true:                     changes nothing and returns the recent number, with
--                                       @documentSerialNoPrefix (the serial's number without its prefix),
--                                       only when its counter digits (six for the Default and ByYear
--                                       layouts, four for the others) hold that number.
-- Returns one row (RunningNumber), or none when @isDelete finds no row.
WITH r AS (SELECT CASE WHEN @documentType = 6 THEN 3 ELSE @runningNumberType END AS t, COALESCE(@documentDate, datetime('now', 'localtime')) AS dt),
p AS (SELECT t,
    CASE WHEN t IN (1, 2, 3, 4) THEN CAST(strftime('%Y', dt) AS int) END AS y,
    CASE WHEN t IN (3, 4) THEN CAST(strftime('%m', dt) AS int) END AS m,
    CASE WHEN t = 4 THEN CAST(strftime('%d', dt) AS int) END AS d FROM r)
INSERT INTO DocumentSerialTicket (CompanyId, DocumentType, RunningNumberType, RunningNumberYear, RunningNumberMonth, RunningNumberDay, RunningNumber)
SELECT @companyId, @documentType, p.t, p.y, p.m, p.d, 0 FROM p
WHERE NOT @isDelete AND NOT EXISTS (SELECT 1 FROM DocumentSerialTicket t
    WHERE t.CompanyId = @companyId AND t.DocumentType = @documentType AND t.RunningNumberType = p.t
    AND t.RunningNumberYear IS p.y AND t.RunningNumberMonth IS p.m AND t.RunningNumberDay IS p.d);

WITH r AS (SELECT CASE WHEN @documentType = 6 THEN 3 ELSE @runningNumberType END AS t, COALESCE(@documentDate, datetime('now', 'localtime')) AS dt),
p AS (SELECT t,
    CASE WHEN t IN (1, 2, 3, 4) THEN CAST(strftime('%Y', dt) AS int) END AS y,
    CASE WHEN t IN (3, 4) THEN CAST(strftime('%m', dt) AS int) END AS m,
    CASE WHEN t = 4 THEN CAST(strftime('%d', dt) AS int) END AS d FROM r)
UPDATE DocumentSerialTicket
SET RunningNumber = CASE WHEN @isDelete THEN RunningNumber ELSE COALESCE(@runningNumber, RunningNumber + 1) END
WHERE CompanyId = @companyId AND DocumentType = @documentType AND RunningNumberType = (SELECT t FROM p)
    AND RunningNumberYear IS (SELECT y FROM p) AND RunningNumberMonth IS (SELECT m FROM p) AND RunningNumberDay IS (SELECT d FROM p)
    AND (NOT @isDelete OR @documentSerialNoPrefix IS NULL
        OR (@documentSerialNoPrefix - RunningNumber) % (CASE WHEN (SELECT t FROM p) IN (0, 2) THEN 1000000 ELSE 10000 END) = 0)
RETURNING CASE WHEN @isDelete OR @runningNumber IS NULL THEN RunningNumber ELSE RunningNumber + 1 END AS RunningNumber;
