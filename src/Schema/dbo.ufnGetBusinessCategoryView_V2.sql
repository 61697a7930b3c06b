-- FUNCTION: @CompanyId
-- The company's business categories (the expense categories linked to it in CompanyExpenseCategory, not
-- deleted), each with the accounts it posts to: those of the company's SystemChartOfAccount row for the
-- category's SystemCode when there is one, otherwise the category's own; the credit account is the debit
-- one when none is given. Keywords holds the category's names and the two account codes, for a text search.
SELECT CAST(ROW_NUMBER() OVER (ORDER BY c.Id) AS int) AS Id,
    d.Id AS DebitId, d.Category AS DebitCategory, d.Code AS DebitCode, d.NameLocal AS DebitNameLocal, d.NameForeign AS DebitNameForeign,
    c.SystemCode AS SystemCode, c.Id AS CategoryId, c.Name AS CategoryNameLocal, c.NameForeign AS CategoryNameForeign,
    k.Id AS CreditId, k.Category AS CreditCategory, k.Code AS CreditCode, k.NameLocal AS CreditNameLocal, k.NameForeign AS CreditNameForeign,
    c.Name || COALESCE(' ' || c.NameForeign, '') || COALESCE(' ' || d.Code, '') || COALESCE(' ' || k.Code, '') AS Keywords
FROM CompanyExpenseCategory cc
JOIN ExpenseCategory c ON c.Id = cc.ExpenseCategoryId AND c.IsDelete = 0
LEFT JOIN SystemChartOfAccount s ON s.CompanyId = @CompanyId AND s.SystemCode = c.SystemCode
JOIN ChartOfAccount d ON d.Id = COALESCE(s.ChartOfAccountId, c.ChartOfAccountId)
JOIN ChartOfAccount k ON k.Id = COALESCE(CASE WHEN s.ChartOfAccountId IS NULL THEN c.ChartOfAccountIdCredit ELSE s.ChartOfAccountIdCredit END, d.Id)
WHERE cc.CompanyId = @CompanyId
