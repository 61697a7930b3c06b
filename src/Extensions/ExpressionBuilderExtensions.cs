/*
 * Turns a list of filter options into a LinqKit predicate over T, and a list of sort options into
 * an ordered query. BuildExpression first merges two special cases into single OR conditions and
 * removes their options from the caller's list: a pair of documenttype values, and a contactname
 * plus documentserial pair. It then walks the remaining options in order. Each condition goes into
 * either the main predicate or an open bracket group, joined by AddCondition with the option's And
 * or Or operator. Order chains OrderBy and then ThenBy calls onto the query's expression tree.
 */
using LinqKit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Dallanix.Data.Extensions
{
    public static partial class ExpressionBuilderExtensions
    {
        #region Data Filtering

        /// <summary>
        /// Reads and also mutates filterOptions: the special-case options are removed from the
        /// caller's list, so a second call with the same list sees fewer options. Every ColumnName
        /// must be non-null because each is lower-cased. Conditions are added to the given starter,
        /// and the result is returned through it.
        /// </summary>
        public static ExpressionStarter<T> BuildExpression<T>(this List<FilterOptions> filterOptions, ExpressionStarter<T> _predicate)
        {

            // Every lambda built below uses this one parameter, so conditions joined with OrElse
            // share the same "m".
            ParameterExpression argParam = Expression.Parameter(typeof(T), "m");

            string docType = "documenttype";
            // Matching is case-insensitive because the column name is lower-cased before
            // comparing.
            List<FilterOptions> dType = filterOptions.Where(c => c.ColumnName.ToLower() == docType).ToList();

            if (dType.Count() > 0)
            {
                // Handling For filtering two document types data based on call. Rather than checking in query exclusively by separating variables
                PropertyInfo pi = typeof(T).GetProperty(docType, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);

                // Runs only when the property accepts DocumentTypes and at least two documenttype
                // options exist. Only the first two values are used, but all documenttype options
                // are removed afterwards. With a single option, this block is skipped and that
                // option reaches the loop as an ordinary enum filter.
                if (pi.PropertyType.IsAssignableFrom(typeof(DocumentTypes)) && dType.Count() >= 2)
                {
                    // Names are parsed ignoring case, and a value that is not a DocumentTypes name
                    // throws here.
                    DocumentTypes filterOne = (DocumentTypes)Enum.Parse(typeof(DocumentTypes), dType[0].ColumnValue, true);
                    DocumentTypes filterTwo = (DocumentTypes)Enum.Parse(typeof(DocumentTypes), dType[1].ColumnValue, true);

                    // Start the expression. We will assume that you are filtering documenttype here with an operator of equal
                    MemberExpression compareTo = Expression.PropertyOrField(argParam, docType);

                    // Each value goes through int to an object of the property's own enum type,
                    // because Expression.Equal needs both operands to have the same type.
                    ConstantExpression desiredValueOne = Expression.Constant(Enum.ToObject(pi.PropertyType, (int)filterOne));
                    ConstantExpression desiredValueTwo = Expression.Constant(Enum.ToObject(pi.PropertyType, (int)filterTwo));

                    BinaryExpression equalExpressionOne = Expression.Equal(compareTo, desiredValueOne);
                    BinaryExpression equalExpressionSecond = Expression.Equal(compareTo, desiredValueTwo);

                    // Builds m => m.documenttype == first || m.documenttype == second, ANDed onto
                    // the predicate as one condition.
                    Expression<Func<T, bool>> orDocType = Expression.Lambda<Func<T, bool>>(Expression.OrElse(equalExpressionOne, equalExpressionSecond), argParam);
                    _predicate.And(orDocType);

                    // Removed so the generic loop below does not add these options again as
                    // separate conditions.
                    filterOptions.RemoveAll(c => c.ColumnName.ToLower() == docType);
                }

                // Handling For filtering two datatypes(contactname and documentserial) data based on call. Rather than checking in query exclusively
                List<string> orFields = new List<string>() { "contactname", "documentserial" };
                List<FilterOptions> fType = filterOptions.Where(c => orFields.Contains(c.ColumnName.ToLower())).ToList();

                // Needs exactly two matching options. A lone contactname or documentserial option
                // falls through to the generic loop as an ordinary Contains filter.
                if (fType.Count() == 2)
                {

                    // Values are paired by list position, not by column: the first match's value
                    // is searched in contactname and the second match's value in documentserial.
                    string filOne = fType[0].ColumnValue.ToString();
                    string fillSecond = fType[1].ColumnValue.ToString();

                    // Start the expression. We will assume that you are filtering contactname and documentserial here with an operator of contains
                    MemberExpression condExpressOne = Expression.PropertyOrField(argParam, "contactname");
                    Expression condExpressionSecond = Expression.PropertyOrField(argParam, "documentserial");

                    // The search text is upper-cased here, and string properties are upper-cased
                    // inside the tree, so "abc" matches "xABCy".
                    ConstantExpression desiredValueOne = Expression.Constant(filOne.ToUpper());
                    ConstantExpression desiredValueTwo = Expression.Constant(fillSecond.ToUpper());

                    // Only the body of this lambda is used, as the target of the Contains call.
                    var lambdaWithParametersOne = Expression.Lambda<Func<T, object>>(condExpressOne, argParam);
                    Expression contactNameExpression = null;

                    MethodInfo toUpperMethod = typeof(string).GetMethod(
                        "ToUpper", BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);

                    // A property that is not a string needs its own Contains method that accepts a
                    // string, or building the call fails.
                    if (condExpressOne.Type == typeof(string))
                        contactNameExpression = Expression.Call(Expression.Call(lambdaWithParametersOne.Body, toUpperMethod), "Contains", null, desiredValueOne);
                    else
                        contactNameExpression = Expression.Call(lambdaWithParametersOne.Body, "Contains", null, desiredValueOne);

                    var lambdaWithParametersSecond = Expression.Lambda<Func<T, object>>(condExpressionSecond, argParam);
                    Expression docSerialExpression = null;

                    if (condExpressionSecond.Type == typeof(string))
                        docSerialExpression = Expression.Call(Expression.Call(lambdaWithParametersSecond.Body, toUpperMethod), "Contains", null, desiredValueTwo);
                    else
                        docSerialExpression = Expression.Call(lambdaWithParametersSecond.Body, "Contains", null, desiredValueTwo);

                    // The combined condition is m.contactname.ToUpper().Contains(A) ||
                    // m.documentserial.ToUpper().Contains(B), ANDed onto the predicate.
                    Expression<Func<T, bool>> orContactAndDocSerial = Expression.Lambda<Func<T, bool>>(Expression.OrElse(contactNameExpression, docSerialExpression), argParam);
                    _predicate.And(orContactAndDocSerial);

                    filterOptions.RemoveAll(c => orFields.Contains(c.ColumnName.ToLower()));
                }

            }


            // Stays null until a bracketstart option appears. While groupByMode is true,
            // conditions collect here instead of in the main predicate.
            ExpressionStarter<T> _groupPredicate = null;
            bool groupByMode = false;

            filterOptions.ForEach(filterOption =>
            {
                // Bracket markers are recognised by column name only; their values and operators
                // are ignored.
                if (filterOption.ColumnName.ToLower() == "bracketstart")
                {
                    // The group starts with a default of false, so its first condition stands
                    // alone whichever operator it carries.
                    _groupPredicate = PredicateBuilder.New<T>(false);
                    groupByMode = true;
                }
                else if (filterOption.ColumnName.ToLower() == "bracketend")
                {
                    groupByMode = false;
                    // A group that received no condition still shows the default False body and is
                    // skipped, so an empty pair of brackets adds nothing. Otherwise the group is
                    // always ANDed into the main predicate, and Expand inlines its nested
                    // invocations first.
                    if (_groupPredicate != null && _groupPredicate.Body.ToString() != "False")
                        _predicate.And((Expression<Func<T, bool>>)_groupPredicate.Expand());
                }
                else
                {
                    Expression propertyExpression = null;
                    PropertyInfo pi = null, parentProp = null;
                    bool hasDotExpresion = false;

                    // For a name such as "Customer.Name", the expression follows every segment,
                    // but parentProp and pi are resolved from only the first two segments.
                    if (filterOption.ColumnName.Contains('.'))
                    {
                        //If parameter is embebed then sum it up to build expressions
                        propertyExpression = filterOption.ColumnName.Split('.').Aggregate(argParam, (Expression parent, string path) => Expression.PropertyOrField(parent, path));
                        parentProp = typeof(T).GetProperty(filterOption.ColumnName.Split('.')[0], BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                        pi = parentProp.PropertyType.GetProperty(filterOption.ColumnName.Split('.')[1], BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                        hasDotExpresion = true;
                    }
                    else
                    {
                        propertyExpression = Expression.PropertyOrField(argParam, filterOption.ColumnName);
                        pi = typeof(T).GetProperty(filterOption.ColumnName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                    }

                    // If pi is null because no public property matched, the enum and primitive
                    // branches are skipped and the option becomes a text search.
                    if (pi != null && pi.PropertyType.IsEnum)
                    {
                        ConstantExpression desiredEnumValue;
                        int result = 0;

                        //Here we need to handle that enum object may be string parsed, try to convert string to int then try parsing if it fails. as we got with DocumentType Enum
                        if (int.TryParse(filterOption.ColumnValue.ToString(), out result))
                            desiredEnumValue = Expression.Constant(Enum.ToObject(pi.PropertyType, int.Parse(filterOption.ColumnValue)));
                        else
                        {
                            var parseResult = Enum.Parse(pi.PropertyType, filterOption.ColumnValue, true);
                            desiredEnumValue = Expression.Constant(Enum.ToObject(pi.PropertyType, (int)parseResult));
                        }
          
                        Expression<Func<T, bool>> condition = Expression.Lambda<Func<T, bool>>(Expression.Equal(propertyExpression, desiredEnumValue), argParam);

                        if (groupByMode)
                            _groupPredicate = _groupPredicate.AddCondition(condition, filterOption.ColumnPredicateOperator);
                        else
                            _predicate = _predicate.AddCondition(condition, filterOption.ColumnPredicateOperator);

                        // Returning leaves only this ForEach callback, so processing moves on to
                        // the next option.
                        return;
                    }
                    else
                    {

                        // Equality filters for bool, int, long and long?. Parse throws if the text
                        // does not match the type.
                        if (pi != null && (pi.PropertyType == typeof(bool) || pi.PropertyType == typeof(int) || pi.PropertyType == typeof(long) || pi.PropertyType == typeof(long?)))
                        {
                            dynamic result;

                            if (pi.PropertyType == typeof(bool))
                                result = bool.Parse(filterOption.ColumnValue);
                            else if (pi.PropertyType == typeof(int))
                                result = int.Parse(filterOption.ColumnValue);
                            else if (pi.PropertyType == typeof(long))
                                result = long.Parse(filterOption.ColumnValue);
                            else if (pi.PropertyType == typeof(long?) && filterOption.ColumnValue == null)
                                result = null;
                            else if (pi.PropertyType == typeof(long?))
                                result = long.Parse(filterOption.ColumnValue);
                            else
                                throw new Exception("Bad Type : BuildExpression");

                            // The constant is typed to the property type, so a long? column
                            // compares against a long? constant rather than a long. dynamic lets
                            // result hold any of the parsed types.
                            dynamic typedValue = Expression.Constant(result, pi.PropertyType);
                            var condExpression = Expression.Equal(propertyExpression, typedValue);

                            Expression<Func<T, bool>> condition = Expression.Lambda<Func<T, bool>>(condExpression, argParam);

                            if (groupByMode)
                                _groupPredicate = _groupPredicate.AddCondition(condition, filterOption.ColumnPredicateOperator);
                            else
                                _predicate = _predicate.AddCondition(condition, filterOption.ColumnPredicateOperator);

                            return;
                        }
                    }

                    // Every other column is treated as a text Contains search on upper-cased
                    // values; another value-type column (decimal, DateTime, ...) is searched in its
                    // text form, a nullable one's null as null.
                    var desiredValue = Expression.Constant(filterOption.ColumnValue.ToUpper());
                    // A non-nullable value calls ToString directly. A nullable one becomes
                    // HasValue ? Value.ToString() : null, so its type is string either way.
                    if (pi != null && pi.PropertyType.IsValueType)
                        propertyExpression = Nullable.GetUnderlyingType(pi.PropertyType) == null ? (Expression)Expression.Call(propertyExpression, "ToString", null)
                            : Expression.Condition(Expression.Property(propertyExpression, "HasValue"), Expression.Call(Expression.Property(propertyExpression, "Value"), "ToString", null), Expression.Constant(null, typeof(string)));
             
                    var lambdaWithParameters = Expression.Lambda<Func<T, object>>(propertyExpression, argParam);
                    Expression containsMethod = null;
                    // The null constant uses the expression's type after any conversion to string.
                    ConstantExpression nullConstant = Expression.Constant(null, propertyExpression.Type);
                    BinaryExpression notNullExpression;
                    Expression<Func<T, bool>> contiansCondition, notNullCondition, fullCondition;

                    if (pi != null && pi.PropertyType == typeof(string))
                    {
                        MethodInfo toUpperMethod = typeof(string).GetMethod(
                            "ToUpper", BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
                        containsMethod = Expression.Call(Expression.Call(lambdaWithParameters.Body, toUpperMethod), "Contains", null, desiredValue);
                    }
                    else
                        containsMethod = Expression.Call(lambdaWithParameters.Body, "Contains", null, desiredValue);

                    // The not-null test comes before Contains in the combined condition, so a null
                    // value yields false rather than a Contains call on null.
                    notNullExpression = Expression.NotEqual(propertyExpression, nullConstant);
                    contiansCondition = Expression.Lambda<Func<T, bool>>(containsMethod, argParam);
                    notNullCondition = Expression.Lambda<Func<T, bool>>(notNullExpression, argParam);

                    // For dotted paths, the parent object is also checked for null first, giving
                    // m.Parent != null && m.Parent.Child != null && contains.
                    if (hasDotExpresion)
                    {
                        MemberExpression propertyExpressionNullCheck = Expression.PropertyOrField(argParam, filterOption.ColumnName.Split('.')[0]);

                        ConstantExpression nullConstantParam = Expression.Constant(null, parentProp.PropertyType);
                        Expression<Func<T, bool>> notNullConditionParam = Expression.Lambda<Func<T, bool>>(Expression.NotEqual(propertyExpressionNullCheck, nullConstantParam), argParam);
                        fullCondition = notNullConditionParam.And(notNullCondition).And(contiansCondition);
                    }
                    else
                    {
                        fullCondition = notNullCondition.And(contiansCondition);
                    }


                    // The option's operator joins this condition to the open group if one exists,
                    // otherwise to the main predicate.
                    if (groupByMode)
                        _groupPredicate = _groupPredicate.AddCondition(fullCondition, filterOption.ColumnPredicateOperator);
                    else
                        _predicate = _predicate.AddCondition(fullCondition, filterOption.ColumnPredicateOperator);
                }
            });
            // Returns the predicate that was passed in, since AddCondition hands back the same
            // starter instance.
            return _predicate;
        }

        /// <summary>
        /// Any operator other than And is treated as Or. The starter's own And or Or records the
        /// combination, and the same starter is returned.
        /// </summary>
        public static ExpressionStarter<T> AddCondition<T>(this ExpressionStarter<T> _predicate, Expression<Func<T, bool>> condition, PredicateOperator poperator)
        {
            if (poperator == PredicateOperator.And)
            {
                _predicate.And(condition);
            }
            else
            {
                _predicate.Or(condition);
            }

            return _predicate;
        }




        #endregion


        #region Sorting
        /// <summary>
        /// The first sort option becomes OrderBy or OrderByDescending, and every later one becomes
        /// ThenBy or ThenByDescending, in list order. For example, [Date DESC, Id ASC] gives
        /// OrderByDescending(x =&gt; x.Date).ThenBy(x =&gt; x.Id).
        /// </summary>
        public static IOrderedQueryable<T> Order<T>(this IQueryable<T> source, List<SortOptions> sortOptions)
        {
            bool anotherLevel = false;

            sortOptions.ForEach(prop =>
            {
                ParameterExpression param = Expression.Parameter(typeof(T), string.Empty);
                // The member's type supplies the key type argument of the generic Queryable
                // method.
                var member = Expression.PropertyOrField(param, prop.name);
                var sortExpression = Expression.Lambda(member, param);

                // The call wraps source.Expression, so each sort step is built on the previous one
                // and nothing runs until the query is enumerated.
                MethodCallExpression resultExp = Expression.Call(typeof(Queryable),
                                                                   (anotherLevel ? "ThenBy" : "OrderBy") + (prop.sortOrder == OrderBy.DESC ? "Descending" : string.Empty),
                                                                   new[] { typeof(T), member.Type },
                                                                   source.Expression, Expression.Quote(sortExpression));
                // Reassigning source is what makes the next option's ThenBy apply to this ordered
                // query.
                source = source.Provider.CreateQuery<T>(resultExp);
                anotherLevel = true;
            });

            return (IOrderedQueryable<T>)source;
        }
        #endregion

    }
}
