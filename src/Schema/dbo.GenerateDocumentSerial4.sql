-- PARAMETERS: @companyId, @documentType, @runningNumberType, @isDelete, @documentDate, @runningNumber, @documentSerialNoPrefix, @nextRunningNumber OUTPUT
-- Runs dbo.GenerateDocumentSerial; the number it returns is handed to @nextRunningNumber.
EXECUTE dbo.GenerateDocumentSerial @companyId, @documentType, @runningNumberType, @isDelete, @documentDate, @runningNumber, @documentSerialNoPrefix
