-- PARAMETERS: @companyId, @documentType, @runningNumberType, @isDelete, @documentDate, @runningNumber, @documentSerialNoPrefix
-- The counter of one company and document type in DocumentSerialTicket, one row per RunningNumberType
-- period taken from @documentDate (today when NULL): Default (0) has no period, ByYear (2) the year,
-- ByYearMonth (1) and ByMonth (3) the year and month, ByDay (4) the year, month and day.
-- RunningNumber holds the last number used.
--   @isDelete false, no @runningNumber: takes the next number and returns it (the row starts at 0).
--   @isDelete false, @runningNumber:    stores that number as the last one used and returns the next.
--   @isDelete true:                     changes nothing and returns the recent number, with
--                                       @documentSerialNoPrefix (the serial's number without its prefix),
--                                       only when its counter digits (six for the Default and ByYear
--                                       layouts, four for the others and withholding tax) hold that number.
-- Returns one row (RunningNumber), or none when @isDelete finds no row.
WITH p AS (SELECT
    CASE WHEN @runningNumberType IN (1, 2, 3, 4) THEN CAST(strftime('%Y', COALESCE(@documentDate, datetime('now', 'localtime'))) AS int) END AS y,
    CASE WHEN @runningNumberType IN (1, 3, 4) THEN CAST(strftime('%m', COALESCE(@documentDate, datetime('now', 'localtime'))) AS int) END AS m,
    CASE WHEN @runningNumberType = 4 THEN CAST(strftime('%d', COALESCE(@documentDate, datetime('now', 'localtime'))) AS int) END AS d)
INSERT INTO DocumentSerialTicket (CompanyId, DocumentType, RunningNumberType, RunningNumberYear, RunningNumberMonth, RunningNumberDay, RunningNumber)
SELECT @companyId, @documentType, @runningNumberType, p.y, p.m, p.d, 0 FROM p
WHERE NOT @isDelete AND NOT EXISTS (SELECT 1 FROM DocumentSerialTicket t
    WHERE t.CompanyId = @companyId AND t.DocumentType = @documentType AND t.RunningNumberType = @runningNumberType
    AND t.RunningNumberYear IS p.y AND t.RunningNumberMonth IS p.m AND t.RunningNumberDay IS p.d);

WITH p AS (SELECT
    CASE WHEN @runningNumberType IN (1, 2, 3, 4) THEN CAST(strftime('%Y', COALESCE(@documentDate, datetime('now', 'localtime'))) AS int) END AS y,
    CASE WHEN @runningNumberType IN (1, 3, 4) THEN CAST(strftime('%m', COALESCE(@documentDate, datetime('now', 'localtime'))) AS int) END AS m,
    CASE WHEN @runningNumberType = 4 THEN CAST(strftime('%d', COALESCE(@documentDate, datetime('now', 'localtime'))) AS int) END AS d)
UPDATE DocumentSerialTicket
SET RunningNumber = CASE WHEN @isDelete THEN RunningNumber ELSE COALESCE(@runningNumber, RunningNumber + 1) END
WHERE CompanyId = @companyId AND DocumentType = @documentType AND RunningNumberType = @runningNumberType
    AND RunningNumberYear IS (SELECT y FROM p) AND RunningNumberMonth IS (SELECT m FROM p) AND RunningNumberDay IS (SELECT d FROM p)
    AND (NOT @isDelete OR @documentSerialNoPrefix IS NULL
        OR (@documentSerialNoPrefix - RunningNumber) % (CASE WHEN @runningNumberType IN (0, 2) AND @documentType <> 6 THEN 1000000 ELSE 10000 END) = 0)
RETURNING CASE WHEN @isDelete OR @runningNumber IS NULL THEN RunningNumber ELSE RunningNumber + 1 END AS RunningNumber;
