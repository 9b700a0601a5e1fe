/*
 * Runs one Formula Builder operation against a flow: it computes a new value for the data item or
 * role named by the operation's ReturnValue and writes it back. Evaluate picks the target. For a
 * data item, EvaluateData reads each operand as a string through GetValue and the FormatValue
 * overloads, applies the operator according to the target's data type, and replaces the item's
 * values with the result. For a role, EvaluateRole builds member lists through EvaluateRoleOperand
 * and combines them by union or difference. Dates are shifted into the user's time zone, fixed at
 * construction, when read and back into system time when stored.
 */
using Fennorix.BusinessLayer;
using Fennorix.BusinessLayer.Interfaces;
using Fennorix.BusinessLayer.Organization;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.Steps.Configuration.Formula;
using Qframework.Common;
using Qframework.Common.DataLayer;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Flow = Fennorix.BusinessLayer.Flows.Flow;
using FlowData = Fennorix.BusinessLayer.Flows.FlowData;
using FlowDataInstance = Fennorix.BusinessLayer.Flows.FlowDataInstance;
using FlowRole = Fennorix.BusinessLayer.Flows.FlowRole;

namespace Fennorix.Steps.RunTime.Evaluation
{
    /// <summary>
    /// Evaluates business rule formulas defined via the Formula Builder.
    /// </summary>
    public class FormulaEvaluator
    {
        /// <summary>
        /// The flow holds both the targets Evaluate writes and the data items and roles that
        /// operands read, and every lookup by id goes through it.
        /// </summary>
        private readonly Flow _flow;
        /// <summary>
        /// Tenant id used only to obtain the role data adapter when role members are loaded for
        /// role operands.
        /// </summary>
        private readonly Guid _tenantId;
        /// <summary>
        /// Time zone id for shifting dates: values read are converted from system time into this
        /// zone, and stored date results are converted back.
        /// </summary>
        private readonly string _userTimeZoneId;
        /// <summary>
        /// Passed through to the role data adapter when fetching role members and not otherwise
        /// used here.
        /// </summary>
        private readonly DataAccessContext _dataAccessContext;

        /// <summary>
        /// Creates a new <see cref="FormulaEvaluator"/>.
        /// </summary>
        /// <param name="flow">Used to resolve targeted fields.</param>
        /// <param name="tenantId">The tenant scope.</param>
        /// <param name="timeZone">The user's time zone preference.</param>
        /// <param name="dataAccessContext"></param>
        public FormulaEvaluator(Flow flow, Guid tenantId, string timeZone, DataAccessContext dataAccessContext)
        {
            _flow = flow;
            _tenantId = tenantId;
            // A null or empty preference falls back to the local machine zone id, so the time-zone
            // helpers always receive a non-empty id.
            _userTimeZoneId = string.IsNullOrEmpty(timeZone) ? TimeZoneInfo.Local.Id : timeZone;
            _dataAccessContext = dataAccessContext;
        }

        /// <summary>
        /// Evaluates the specified operation.
        /// </summary>
        /// <param name="operation">The operation to evaluate.</param>
        public void Evaluate(Operation operation)
        {
            // Data items are tried first, so if an id matched both a data item and a role, the
            // data item would be the one assigned.
            FlowData data = _flow.FindData(operation.ReturnValue);

            if (data != null)
            {
                EvaluateData(operation, data);
            }
            else
            {
                // If ReturnValue names neither a data item nor a role, the operation does nothing.
                FlowRole role = _flow.FindRole(operation.ReturnValue);

                if (role != null)
                {
                    EvaluateRole(operation, role);
                }
            }
        }

        #region Assignments - Data

        /// <summary>
        /// Evaluates the data.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="data">The data.</param>
        private void EvaluateData(Operation operation, FlowData data)
        {
            // The target's template type decides which operators produce a result. An operator
            // applied to an unsupported type leaves operationResult null, and the target is not
            // touched.
            Type type = data.TemplateData.DataType;

            // Operands arrive as strings and each operator converts them with GetDecimal,
            // GetBoolean or GetDateTime. For decimal and bool, empty text becomes 0 or false.
            string firstOperand = GetValue(operation.FirstOperand);
            string secondOperand = string.Empty;

            // Default is a plain assignment of the first operand, so the second operand is never
            // read for it.
            if (operation.Operator != FormulaOperator.Default)
            {
                secondOperand = GetValue(operation.SecondOperand);
            }

            string operationResult = null;

            switch (operation.Operator)
            {
                case (FormulaOperator.LogicalAnd):
                    {
                        if (type == typeof(bool))
                        {
                            // Both operands are parsed as booleans and an empty one counts as
                            // false, so "" AND true gives false.
                            operationResult = GlobalizationHelper.GetString(GetBoolean(firstOperand) && GetBoolean(secondOperand));
                        }
                    }
                    break;
                case (FormulaOperator.LogicalOr):
                    {
                        if (type == typeof(bool))
                        {
                            operationResult = GlobalizationHelper.GetString(GetBoolean(firstOperand) || GetBoolean(secondOperand));
                        }
                    }
                    break;
                case (FormulaOperator.Equals):
                    {
                        if (type == typeof(bool))
                        {
                            // Compares the operand strings ordinally, not their parsed values, so
                            // numbers written differently, such as "1.0" and "1", are unequal.
                            // Only a bool target receives the result.
                            operationResult = GlobalizationHelper.GetString(firstOperand == secondOperand);
                        }
                    }
                    break;
                case (FormulaOperator.Add):
                    {
                        if (type == typeof(decimal))
                        {
                            // Decimal arithmetic where an empty operand reads as 0, so "5" plus ""
                            // gives 5.
                            operationResult = GlobalizationHelper.GetString(GetDecimal(firstOperand) + GetDecimal(secondOperand));
                        }
                        else if (type == typeof(string))
                        {
                            // For a string target the operands are concatenated exactly as
                            // fetched: "ab" plus "cd" gives "abcd".
                            operationResult = firstOperand + secondOperand;
                        }
                    }
                    break;
                case (FormulaOperator.Substract):
                    {
                        if (type == typeof(decimal))
                        {
                            operationResult = GlobalizationHelper.GetString(GetDecimal(firstOperand) - GetDecimal(secondOperand));
                        }
                    }
                    break;
                case (FormulaOperator.Multiply):
                    {
                        if (type == typeof(decimal))
                        {
                            operationResult = GlobalizationHelper.GetString(GetDecimal(firstOperand) * GetDecimal(secondOperand));
                        }
                    }
                    break;
                case (FormulaOperator.Divide):
                    {
                        if (type == typeof(decimal))
                        {
                            // Decimal division by zero throws DivideByZeroException, and an empty
                            // second operand reads as 0 here.
                            operationResult = GlobalizationHelper.GetString(GetDecimal(firstOperand) / GetDecimal(secondOperand));
                        }
                    }
                    break;
                case (FormulaOperator.Modulus):
                    {
                        if (type == typeof(decimal))
                        {
                            // The remainder takes the sign of the first operand, so -7 % 3 gives
                            // -1. A zero divisor throws, as with Divide.
                            operationResult = GlobalizationHelper.GetString(GetDecimal(firstOperand) % GetDecimal(secondOperand));
                        }
                    }
                    break;
                case (FormulaOperator.AddDays):
                    {
                        if (type == typeof(DateTime))
                        {
                            // Fractional days are kept: 1.5 adds 36 hours.
                            double days = Convert.ToDouble(GetDecimal(secondOperand));

                            // IsDate is checked on the raw first operand, and its answer selects
                            // which GetString overload formats the shifted result.
                            if (GlobalizationHelper.IsDate(firstOperand))
                            {
                                // Date and no time should not be converted to user's timezone to avoid some anoying conversions errors...
                                operationResult = GlobalizationHelper.GetString(GetDateTime(firstOperand).AddDays(days), false);
                            }
                            else
                            {
                                operationResult = GlobalizationHelper.GetString(GetDateTime(firstOperand).AddDays(days));
                            }
                        }
                    }
                    break;
                case (FormulaOperator.AddHours):
                    {
                        // TimeSpan targets are accepted too, but the first operand is still parsed
                        // as a DateTime, and the result is a date-time string.
                        if (type == typeof(DateTime) || type == typeof(TimeSpan))
                        {
                            double hours = Convert.ToDouble(GetDecimal(secondOperand));
                            operationResult = GlobalizationHelper.GetString(GetDateTime(firstOperand).AddHours(hours));
                        }
                    }
                    break;
                case (FormulaOperator.AddMinutes):
                    {
                        if (type == typeof(DateTime) || type == typeof(TimeSpan))
                        {
                            double minutes = Convert.ToDouble(GetDecimal(secondOperand));
                            operationResult = GlobalizationHelper.GetString(GetDateTime(firstOperand).AddMinutes(minutes));
                        }
                    }
                    break;
                case (FormulaOperator.AddMonths):
                    {
                        if (type == typeof(DateTime))
                        {
                            // Convert.ToInt32 rounds a decimal to the nearest integer, with ties
                            // going to the even number. So 2.5 adds 2 months and 3.5 adds 4.
                            // Values outside the int range throw OverflowException.
                            int months = Convert.ToInt32(GetDecimal(secondOperand));

                            if (GlobalizationHelper.IsDate(firstOperand))
                            {
                                // Date and no time should not be converted to user's timezone to avoid some anoying conversions errors...
                                operationResult = GlobalizationHelper.GetString(GetDateTime(firstOperand).AddMonths(months), false);
                            }
                            else
                            {
                                // AddMonths clamps to the last valid day: the 31st of a month plus
                                // one month, landing in a 30-day month, gives the 30th.
                                operationResult = GlobalizationHelper.GetString(GetDateTime(firstOperand).AddMonths(months));
                            }
                        }
                    }
                    break;
                case (FormulaOperator.AddSeconds):
                    {
                        if (type == typeof(DateTime) || type == typeof(TimeSpan))
                        {
                            double seconds = Convert.ToDouble(GetDecimal(secondOperand));
                            operationResult = GlobalizationHelper.GetString(GetDateTime(firstOperand).AddSeconds(seconds));
                        }
                    }
                    break;
                case (FormulaOperator.AddYears):
                    {
                        if (type == typeof(DateTime))
                        {
                            // Uses the same rounding as months. AddYears from 29 February into a
                            // non-leap year gives 28 February.
                            int years = Convert.ToInt32(GetDecimal(secondOperand));

                            if (GlobalizationHelper.IsDate(firstOperand))
                            {
                                // Date and no time should not be converted to user's timezone to avoid some anoying conversions errors...
                                operationResult = GlobalizationHelper.GetString(GetDateTime(firstOperand).AddYears(years), false);
                            }
                            else
                            {
                                operationResult = GlobalizationHelper.GetString(GetDateTime(firstOperand).AddYears(years));
                            }
                        }
                    }
                    break;
                case (FormulaOperator.Default):
                default:
                    {
                        // An empty first operand is stored as empty rather than normalized to 0 or
                        // false. Any other value is parsed and rewritten in the target type's
                        // canonical form by FormatValue(Type, string).
                        operationResult = firstOperand == string.Empty ? firstOperand : FormatValue(type, firstOperand);
                    }
                    break;
            }

            // A null result means no branch matched the target type, so the existing values and
            // status stay exactly as they were.
            if (operationResult == null)
            {
                return;
            }

            // Afterwards the target holds a single value, because every earlier instance is
            // removed before the result is added.
            data.Values.Clear();

            // Date results are rewritten for storage. The string must be parseable by
            // DateTime.Parse with the invariant culture, because FormatValue(string, ControlType)
            // parses it that way.
            if (data.DataType == typeof(DateTime))
            {
                operationResult = FormatValue(operationResult, data.TemplateData.ControlType);
            }

            // We don't want to store the new value in the defaul culture.
            data.AddValue(operationResult);
            // The item is marked Done only on this path, that is, only when a value was actually
            // written.
            data.Status = ItemStatus.Done;
        }
        #endregion

        #region Formatting

        /// <summary>
        /// Formats the value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="controlType">Type of the control.</param>
        /// <returns><see cref="DateTime"/> formatted.</returns>
        private string FormatValue(string value, ControlType controlType)
        {
            // An empty result is stored as empty instead of reaching DateTime.Parse, which would
            // throw on it.
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            // Parsed with the invariant culture; text that does not parse throws FormatException.
            DateTime date = DateTime.Parse(value, CultureInfo.InvariantCulture);

            // Date-only controls skip time-zone conversion and are stored in a fixed
            // year-month-day pattern followed by the time.
            if (controlType == ControlType.Date)
            {
                return date.ToString("yyyyMMdd HH:mm:ss");
            }

            // For other controls the value is treated as user-zone time, converted to system time
            // and written with the invariant culture. This is the inverse of FormatValue(string).
            return TimeZoneHelper.ConvertTimeToSystemTimeZone(date, _userTimeZoneId).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Formats the value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns><see cref="DateTime"/> formatted.</returns>
        private DateTime FormatValue(string value)
        {
            // Counterpart for reading: a stored system-time value is parsed invariantly and
            // shifted into the user's zone, so Hour or Day reflect the user's local clock and may
            // differ from the stored day near midnight.
            return TimeZoneHelper.ConvertSystemTimeToTimeZone(DateTime.Parse(value, CultureInfo.InvariantCulture), _userTimeZoneId);
        }
        #endregion

        #region Assignments - Roles

        /// <summary>
        /// Evaluates the role.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="role">The role.</param>
        private void EvaluateRole(Operation operation, FlowRole role)
        {
            // The first operand's member list. For Default it is assigned to the role unchanged.
            List<IFlowRoleMember> firstOperandRoleMembers = EvaluateRoleOperand(operation.FirstOperand);

            switch (operation.Operator)
            {
                case (FormulaOperator.Union):
                    {
                        List<IFlowRoleMember> secondOperandRoleMembers = EvaluateRoleOperand(operation.SecondOperand);
                        // LINQ Union also drops duplicates, judged by the members' own equality,
                        // and keeps first-seen order.
                        firstOperandRoleMembers = firstOperandRoleMembers.Union(secondOperandRoleMembers).ToList();
                    }
                    break;
                case (FormulaOperator.Except):
                    {
                        List<IFlowRoleMember> secondOperandRoleMembers = EvaluateRoleOperand(operation.SecondOperand);
                        // Except removes each member found in the second list and also drops
                        // duplicates within the first.
                        firstOperandRoleMembers = firstOperandRoleMembers.Except(secondOperandRoleMembers).ToList();
                    }
                    break;
                case (FormulaOperator.Default):
                default:
                    {
                        // Default -> No change in the members
                    }
                    break;
            }

            // Members are replaced on every evaluation, not merged with the previous ones.
            role.Members.Clear();

            // A single-user role keeps only the first member of the result, so the Union of [A]
            // and [B] leaves just A. An empty result leaves the role with no members, but the role
            // is still marked Done.
            if (role.IsMultiUser)
            {
                role.Members.AddRange(firstOperandRoleMembers);
            }
            else if (firstOperandRoleMembers.Count() > 0)
            {
                role.Members.Add(firstOperandRoleMembers.First());
            }

            role.Status = ItemStatus.Done;
        }

        /// <summary>
        /// Evaluates the operand of an Union/Except operation.
        /// </summary>
        /// <param name="operand">The operand.</param>
        /// <returns>The role members.</returns>
        private List<IFlowRoleMember> EvaluateRoleOperand(Operand operand)
        {
            // Builds the member list for one role operand. Unrecognized item types yield an empty
            // list.
            switch (operand.ItemType)
            {
                case (FormulaItemType.Value):
                    {
                        // A literal value must be GUID text, since Guid.Parse throws
                        // FormatException otherwise. The user is created with only its Id set.
                        return new List<IFlowRoleMember>() { new User() { Id = Guid.Parse(operand.ItemValue) } };
                    }
                case (FormulaItemType.Function):
                    {
                        switch (operand.ItemFunction)
                        {
                            // Each function, Empty included, yields an empty list. So a Union with
                            // Empty returns the other list, minus its duplicates.
                            case (FormulaSystemFunction.Empty):
                            default:
                                {
                                    return new List<IFlowRoleMember>();
                                }
                        }
                    }
                // Data and Role operands are both resolved as roles by ItemId. Their members are
                // loaded through the tenant's role data adapter, not taken from the role's
                // in-memory Members list.
                case (FormulaItemType.Data):
                case (FormulaItemType.Role):
                    {
                        Guid id = operand.ItemId;
                        FlowRole role = _flow.FindRole(id);

                        return DataAdapterFactory.Instance.GetFlowRoleDataAdapter(_tenantId).GetFlowRoleMembers(role, _dataAccessContext).Cast<IFlowRoleMember>().ToList();
                    }
                default:
                    {
                        return new List<IFlowRoleMember>();
                    }
            }
        }
        #endregion

        #region Get Value

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="operand">The data.</param>
        /// <returns>Data value.</returns>
        private string GetValue(Operand operand)
        {
            // Turns an operand into the string that EvaluateData consumes. Unrecognized cases
            // yield an empty string, which the decimal and bool converters read as 0 or false.
            switch (operand.ItemType)
            {
                case (FormulaItemType.Value):
                    {
                        // Literals go through the string overload, so a function on the operand,
                        // such as Year or Trim, applies to the literal text.
                        return FormatValue(operand, operand.ItemValue);
                    }
                case (FormulaItemType.Data):
                    {
                        Guid id = operand.ItemId;
                        FlowData data = _flow.FindData(id);

                        // A data id that is not in the flow reads as empty rather than failing.
                        if (data != null)
                        {
                            return FormatValue(operand, data);
                        }

                        return string.Empty;
                    }
                case (FormulaItemType.Function):
                    {
                        switch (operand.ItemFunction)
                        {
                            case (FormulaSystemFunction.Now):
                                {
                                    // The current timestamp is shifted into the user's zone, then
                                    // formatted by the DateTime overload, so functions such as
                                    // Hour see the user's local time.
                                    return FormatValue(operand, TimeZoneHelper.ConvertSystemTimeToTimeZone(TimestampFactory.Instance.Now, _userTimeZoneId));
                                }
                            case (FormulaSystemFunction.Null):
                            default:
                                {
                                    return string.Empty;
                                }
                        }
                    }
                case (FormulaItemType.Role):
                    {
                        Guid id = operand.ItemId;
                        FlowRole role = _flow.FindRole(id);
                        string result = string.Empty;

                        // Renders the role's current in-memory Members as comma-separated ids: two
                        // members give "id1,id2", and no members give an empty string.
                        for (int i = 0; i < role.Members.Count(); i++)
                        {
                            if (i > 0)
                            {
                                result += ",";
                            }

                            result += role.Members[i].Id.ToString();
                        }

                        return result;
                    }
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Formats the value.
        /// </summary>
        /// <param name="operand">The operand.</param>
        /// <param name="value">The value.</param>
        /// <returns>Value.</returns>
        private string FormatValue(Operand operand, string value)
        {
            // For a literal, the operand's function is applied to that single value.
            switch (operand.Function)
            {
                case (FormulaFunction.Sum):
                case (FormulaFunction.Avg):
                case (FormulaFunction.Min):
                case (FormulaFunction.Max):
                    {
                        // Sum, Avg, Min and Max of one literal all equal the value itself,
                        // re-formatted as a decimal.
                        return GlobalizationHelper.GetString(GlobalizationHelper.ParseDecimal(value));
                    }
                case (FormulaFunction.Count):
                    {
                        return "Not suppoted try again!";
                    }
                case (FormulaFunction.Year):
                    {
                        // Date parts are read from the literal exactly as parsed, with no
                        // time-zone shift, unlike the FlowData overload.
                        DateTime dt = GetDateTime(value);
                        return GlobalizationHelper.GetString(dt.Year);
                    }
                case (FormulaFunction.Month):
                    {
                        DateTime dt = GetDateTime(value);
                        return GlobalizationHelper.GetString(dt.Month);
                    }
                case (FormulaFunction.Day):
                    {
                        DateTime dt = GetDateTime(value);
                        return GlobalizationHelper.GetString(dt.Day);
                    }
                case (FormulaFunction.Hour):
                    {
                        DateTime dt = GetDateTime(value);
                        return GlobalizationHelper.GetString(dt.Hour);
                    }
                case (FormulaFunction.Minute):
                    {
                        DateTime dt = GetDateTime(value);
                        return GlobalizationHelper.GetString(dt.Minute);
                    }
                case (FormulaFunction.Second):
                    {
                        DateTime dt = GetDateTime(value);
                        return GlobalizationHelper.GetString(dt.Second);
                    }
                case (FormulaFunction.Left):
                    {
                        // Left, Right and Middle take their sizes from the operand's Length and
                        // StartIndex.
                        return StringHelper.Left(value, operand.Length);
                    }
                case (FormulaFunction.Right):
                    {
                        return StringHelper.Right(value, operand.Length);
                    }
                case (FormulaFunction.Middle):
                    {
                        return StringHelper.Middle(value, operand.StartIndex, operand.Length);
                    }
                case (FormulaFunction.LTrim):
                    {
                        // The trim functions remove whitespace from the start, the end or both
                        // ends of the value.
                        return value.TrimStart();
                    }
                case (FormulaFunction.RTrim):
                    {
                        return value.TrimEnd();
                    }
                case (FormulaFunction.Trim):
                    {
                        return value.Trim();
                    }
                case (FormulaFunction.AddDays):
                case (FormulaFunction.AddHours):
                case (FormulaFunction.AddMinutes):
                case (FormulaFunction.AddMonths):
                case (FormulaFunction.AddSeconds):
                case (FormulaFunction.AddYears):
                case (FormulaFunction.Default):
                default:
                    {
                        break;
                    }
            }

            // The date-add functions and Default fall through and return the value unchanged. Date
            // arithmetic is done by the operators in EvaluateData instead.
            return value;
        }

        /// <summary>
        /// Formats the value according to a function being applied to it.
        /// </summary>
        /// <param name="operand">The operand.</param>
        /// <param name="data">The data.</param>
        /// <returns>Data value.</returns>
        private string FormatValue(Operand operand, FlowData data)
        {
            // Accumulators for the aggregate functions, which run over all instances of a
            // multi-valued data item.
            decimal sum = default(decimal);
            decimal avg = default(decimal);
            // All 96 mantissa bits set with scale 0 makes decimal.MaxValue, so the first parsed
            // value always becomes the minimum. The next line builds decimal.MinValue as the
            // starting maximum in the same way.
            decimal min = new decimal(-1, -1, -1, false, 0);
            decimal max = new decimal(-1, -1, -1, true, 0);

            switch (operand.Function)
            {
                case (FormulaFunction.Count):
                    {
                        // Count includes empty instances, so the values "3", "" and "5" count as
                        // 3.
                        return GlobalizationHelper.GetString(data.Values.Count);
                    }
                case (FormulaFunction.Sum):
                    {
                        foreach (FlowDataInstance fdi in data.Values)
                        {
                            // Empty instances are skipped, so "3", "" and "5" sum to 8.
                            if (!string.IsNullOrEmpty(fdi.Value))
                            {
                                sum += GlobalizationHelper.ParseDecimal(fdi.Value);
                            }
                        }

                        return GlobalizationHelper.GetString(sum);
                    }
                case (FormulaFunction.Avg):
                    {
                        foreach (FlowDataInstance fdi in data.Values)
                        {
                            if (!string.IsNullOrEmpty(fdi.Value))
                            {
                                avg += GlobalizationHelper.ParseDecimal(fdi.Value);
                            }
                        }

                        // This guard stops an item with no instances from dividing by zero.
                        if (data.Values.Count == 0)
                        {
                            return GlobalizationHelper.GetString(decimal.Zero);
                        }

                        // Divides by the count of all instances, empty ones included. So "3", ""
                        // and "5" give 8 / 3.
                        return GlobalizationHelper.GetString(avg / data.Values.Count);
                    }
                case (FormulaFunction.Min):
                    {
                        // For the values "7", "" and "2", min ends at 2. With no non-empty values,
                        // min is left at the starting MaxValue.
                        foreach (FlowDataInstance fdi in data.Values)
                        {
                            if (!string.IsNullOrEmpty(fdi.Value))
                            {
                                decimal value = GlobalizationHelper.ParseDecimal(fdi.Value);

                                if (value < min)
                                {
                                    min = value;
                                }
                            }
                        }

                        if (min == new decimal(-1, -1, -1, false, 0))
                        {
                            // No values where added to sum, we return 0.
                            min = default(decimal);
                        }

                        return GlobalizationHelper.GetString(min);
                    }
                case (FormulaFunction.Max):
                    {
                        // For the values "7", "" and "2", max ends at 7.
                        foreach (FlowDataInstance fdi in data.Values)
                        {
                            if (!string.IsNullOrEmpty(fdi.Value))
                            {
                                decimal value = GlobalizationHelper.ParseDecimal(fdi.Value);

                                if (value > max)
                                {
                                    max = value;
                                }
                            }
                        }

                        if (max == new decimal(-1, -1, -1, true, 0))
                        {
                            // No values where added to sum, we return 0.
                            max = default(decimal);
                        }

                        return GlobalizationHelper.GetString(max);
                    }
                case (FormulaFunction.Year):
                    {
                        // The date-part functions read the item's single Value and return empty
                        // when it is missing. Otherwise the value is shifted into the user's zone
                        // before the part is taken.
                        if (string.IsNullOrEmpty(data.Value))
                        {
                            return string.Empty;
                        }

                        DateTime dt = FormatValue(data.Value);
                        return GlobalizationHelper.GetString(dt.Year);
                    }
                case (FormulaFunction.Month):
                    {
                        if (string.IsNullOrEmpty(data.Value))
                        {
                            return string.Empty;
                        }

                        DateTime dt = FormatValue(data.Value);
                        return GlobalizationHelper.GetString(dt.Month);
                    }
                case (FormulaFunction.Day):
                    {
                        if (string.IsNullOrEmpty(data.Value))
                        {
                            return string.Empty;
                        }

                        DateTime dt = FormatValue(data.Value);
                        return GlobalizationHelper.GetString(dt.Day);
                    }
                case (FormulaFunction.Hour):
                    {
                        if (string.IsNullOrEmpty(data.Value))
                        {
                            return string.Empty;
                        }

                        DateTime dt = FormatValue(data.Value);
                        return GlobalizationHelper.GetString(dt.Hour);
                    }
                case (FormulaFunction.Minute):
                    {
                        if (string.IsNullOrEmpty(data.Value))
                        {
                            return string.Empty;
                        }

                        DateTime dt = FormatValue(data.Value);
                        return GlobalizationHelper.GetString(dt.Minute);
                    }
                case (FormulaFunction.Second):
                    {
                        if (string.IsNullOrEmpty(data.Value))
                        {
                            return string.Empty;
                        }

                        DateTime dt = FormatValue(data.Value);
                        return GlobalizationHelper.GetString(dt.Second);
                    }
                case (FormulaFunction.Left):
                    {
                        // The string functions act on Value as stored, with no time-zone
                        // conversion, even for date items.
                        return StringHelper.Left(data.Value, operand.Length);
                    }
                case (FormulaFunction.Right):
                    {
                        return StringHelper.Right(data.Value, operand.Length);
                    }
                case (FormulaFunction.Middle):
                    {
                        return StringHelper.Middle(data.Value, operand.StartIndex, operand.Length);
                    }
                case (FormulaFunction.LTrim):
                    {
                        return data.Value.TrimStart();
                    }
                case (FormulaFunction.RTrim):
                    {
                        return data.Value.TrimEnd();
                    }
                case (FormulaFunction.Trim):
                    {
                        return data.Value.Trim();
                    }
                case (FormulaFunction.AddDays):
                case (FormulaFunction.AddHours):
                case (FormulaFunction.AddMinutes):
                case (FormulaFunction.AddMonths):
                case (FormulaFunction.AddSeconds):
                case (FormulaFunction.AddYears):
                case (FormulaFunction.Default):
                default:
                    {
                        // Plain reads of date items are converted to the user's zone, so
                        // EvaluateData works in user time. FormatValue(string, ControlType)
                        // converts the result back when it is stored.
                        if (data.TemplateData.DataType == typeof(DateTime) && !string.IsNullOrEmpty(data.Value))
                        {
                            return GlobalizationHelper.GetString(FormatValue(data.Value));
                        }

                        // Non-date and empty values are returned exactly as stored.
                        return data.Value;
                    }
            }
        }

        /// <summary>
        /// Formats a date according to a function being applied to it.
        /// </summary>
        /// <param name="operand">The operand.</param>
        /// <param name="date">The date.</param>
        /// <returns>Value.</returns>
        private static string FormatValue(Operand operand, DateTime date)
        {
            // The date's canonical string form. The string functions and Default operate on this
            // text.
            string value = GlobalizationHelper.GetString(date);

            switch (operand.Function)
            {
                case (FormulaFunction.Sum):
                case (FormulaFunction.Avg):
                case (FormulaFunction.Min):
                case (FormulaFunction.Max):
                    {
                        // Aggregates on a single date yield its tick count, that is, the number of
                        // 100-nanosecond intervals since the start of year 1.
                        return GlobalizationHelper.GetString(date.Ticks);
                    }
                case (FormulaFunction.Count):
                    {
                        return "Not suppoted try again!";
                    }
                case (FormulaFunction.Year):
                    {
                        return GlobalizationHelper.GetString(date.Year);
                    }
                case (FormulaFunction.Month):
                    {
                        return GlobalizationHelper.GetString(date.Month);
                    }
                case (FormulaFunction.Day):
                    {
                        return GlobalizationHelper.GetString(date.Day);
                    }
                case (FormulaFunction.Hour):
                    {
                        return GlobalizationHelper.GetString(date.Hour);
                    }
                case (FormulaFunction.Minute):
                    {
                        return GlobalizationHelper.GetString(date.Minute);
                    }
                case (FormulaFunction.Second):
                    {
                        return GlobalizationHelper.GetString(date.Second);
                    }
                case (FormulaFunction.Left):
                    {
                        // String functions work on the formatted date text, so their result
                        // depends on the format GlobalizationHelper produces.
                        return StringHelper.Left(value, operand.Length);
                    }
                case (FormulaFunction.Right):
                    {
                        return StringHelper.Right(value, operand.Length);
                    }
                case (FormulaFunction.Middle):
                    {
                        return StringHelper.Middle(value, operand.StartIndex, operand.Length);
                    }
                case (FormulaFunction.LTrim):
                    {
                        return value.TrimStart();
                    }
                case (FormulaFunction.RTrim):
                    {
                        return value.TrimEnd();
                    }
                case (FormulaFunction.Trim):
                    {
                        return value.Trim();
                    }
                case (FormulaFunction.Default):
                default:
                    {
                        return value;
                    }
            }
        }
        #endregion

        #region Formatting & Casting

        /// <summary>
        /// Formats a data.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="source">The source.</param>
        /// <returns>Data in the form of the <paramref name="type"/>.</returns>
        private static string FormatValue(Type type, string source)
        {
            // Normalizes raw text to the canonical string of the given type: an empty decimal
            // becomes 0 and an empty bool becomes false.
            if (type == typeof(decimal))
            {
                return GlobalizationHelper.GetString(string.IsNullOrEmpty(source) ? decimal.Zero : GlobalizationHelper.ParseDecimal(source));
            }

            if (type == typeof(DateTime))
            {
                // Date text goes to ParseDateTime even when it is empty, unlike decimal and bool,
                // which have an explicit empty default.
                return GlobalizationHelper.GetString(GlobalizationHelper.ParseDateTime(source));
            }

            if (type == typeof(bool))
            {
                return GlobalizationHelper.GetString(string.IsNullOrEmpty(source) ? false : GlobalizationHelper.ParseBoolean(source));
            }

            // Strings and any other types pass through unchanged.
            return source;
        }

        /// <summary>
        /// Normalizes before parsing, so "" becomes 0 instead of failing, and every decimal passes
        /// through one canonical format.
        /// </summary>
        private static decimal GetDecimal(string input)
        {
            return GlobalizationHelper.ParseDecimal(FormatValue(typeof(decimal), input));
        }

        /// <summary>
        /// Uses the same normalize-then-parse steps as GetDecimal, so "" gives false.
        /// </summary>
        private static bool GetBoolean(string input)
        {
            return GlobalizationHelper.ParseBoolean(FormatValue(typeof(bool), input));
        }

        /// <summary>
        /// Uses the same steps for dates. No time-zone shift is applied, so the result stays in
        /// whatever zone the input text was in.
        /// </summary>
        private static DateTime GetDateTime(string input)
        {
            return GlobalizationHelper.ParseDateTime(FormatValue(typeof(DateTime), input));
        }
        #endregion
    }
}
