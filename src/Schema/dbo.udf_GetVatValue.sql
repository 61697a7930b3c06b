-- FUNCTION: @decimalValue, @bitIsVatInclusive, @intVatRate
-- The VAT in @decimalValue at @intVatRate percent, as a real: when @bitIsVatInclusive the value holds the
-- VAT already (107 at 7 gives 7), otherwise the VAT comes on top of it (100 at 7 gives 7).
SELECT CAST(CASE WHEN @bitIsVatInclusive THEN @decimalValue * @intVatRate / (100.0 + @intVatRate)
    ELSE @decimalValue * @intVatRate / 100.0 END AS real)
