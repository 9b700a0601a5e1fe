/*
 * Runs a workflow step that evaluates a configured list of formula operations in order and writes
 * each result back into the flow. Each operation targets either a data field or a role, looked up
 * by the operation's return value id. For data targets, operands are resolved to strings, combined
 * by the operator according to the target's data type, and stored as the field's single value. For
 * role targets, member lists are combined by union or difference. Any exception stops the loop;
 * the step then reports the zero-based index of the failing operation and leaves through the "NOK"
 * connection instead of "OK".
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.Configuration.Formula;
using Fennorix.Steps.RunTime.Interfaces;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Common.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Globalization;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Interfaces;
using static Qframework.Common.StringHelper;

namespace Fennorix.Steps.RunTime {
    /// <summary>
    /// Step to calculate formulas.
    /// </summary>
    [ManageData]
    [ManageRoles]
    public class StepFormula : StepBase {
        /// <summary>
        /// Executes the step logic.
        /// </summary>
        /// <param name="thread">The thread.</param>
        /// <param name="tenantId">The tenant identifier.</param>
        /// <returns>The list of connections to move on with the flow.</returns>
        public override FlowStepConnection Execute(FlowThread thread, Guid tenantId) {
            // The configuration is cast without a check, so a configuration of another type throws
            // InvalidCastException here, before the try block, and so outside its error handling.
            StepFormulaConfig config = (StepFormulaConfig)Configuration;

            // Counts the operations that have finished, so the error message names the zero-based
            // index of the one that threw. For example, if the third operation fails, the value is
            // 2.
            int currentOperation = 0;

            try {
                BeginExecute(thread);

                // Operations run in list order, and each one sees the values written by the ones
                // before it, because Operate updates the flow in place. An empty list skips
                // straight to EndExecute and returns "OK".
                foreach (Operation operation in config.Operations) {
                    // An empty or null configured time zone falls back to the id of the machine's
                    // local zone. That id is passed unchanged to every conversion below.
                    Operate(operation, thread.Flow, String.IsNullOrEmpty(config.TimeZone) ? TimeZoneInfo.Local.Id : config.TimeZone);

                    currentOperation++;
                }

                EndExecute(thread);

                // Both exits stop the thread with zero delay; only the returned connection name
                // tells success ("OK") from failure ("NOK").
                thread.ThreadStatus = ThreadStatus.Stopped;
                thread.Delay = TimeSpan.Zero;

                return new FlowStepConnection("OK");
            }
            catch (Exception exception) {
                // The message goes into the thread's error text rather than being rethrown, so the
                // flow can continue along the "NOK" branch.
                string message = String.Format(Properties.Resources.FormulaStepError, currentOperation, exception.Message);
                thread.ErrorMessage.AppendLine(message);

                // TechnicalException instances are only recorded in the thread's error text; every
                // other exception is also passed to the tracer.
                if (!(exception is TechnicalException)) {
                    Tracer.Instance.Trace(exception);
                }

                thread.ThreadStatus = ThreadStatus.Stopped;
                thread.Delay = TimeSpan.Zero;

                return new FlowStepConnection("NOK");
            }
        }

        /// <summary>
        /// Resolves the target by id, first as flow data and then as a role. When neither exists,
        /// the call does nothing and does not throw. For data targets, the result is built as a
        /// string. For role targets, the members are replaced. Either way, the target's Status is
        /// marked Updated.
        /// </summary>
        public static void Operate(Operation operation, Flow flow, string timeZone) {
            FlowData returnValue = flow.FindData(operation.ReturnValue);

            if (returnValue != null) {
                // 1. Find the type of the return value.
                Type returnValueType = returnValue.TemplateData.DataType;

                string firstOperand = GetValue(operation.FirstOperand, flow, timeZone);

                string secondOperand = String.Empty;

                // With the Unknown operator the second operand is never read, so an empty or
                // invalid second operand is harmless for plain assignments.
                if (operation.Operator != FormulaOperator.Unknown) {
                    secondOperand = GetValue(operation.SecondOperand, flow, timeZone);
                }

                // Stays null when the operator does not support the target's data type, for
                // example Subtract into a string field. That null triggers the exception after the
                // switch.
                string result = null;

                switch (operation.Operator) {
                    case FormulaOperator.And:
                        if (returnValueType == typeof(bool)) {
                            result = (GetBoolean(firstOperand) && GetBoolean(secondOperand)).GetString();
                        }
                        break;

                    case FormulaOperator.Or:
                        if (returnValueType == typeof(bool)) {
                            result = (GetBoolean(firstOperand) || GetBoolean(secondOperand)).GetString();
                        }
                        break;

                    case FormulaOperator.Not:
                        if (returnValueType == typeof(bool)) {
                            result = (firstOperand == secondOperand).GetString();
                        }
                        break;

                    // Add is the only operator with two meanings: numeric sum for decimal targets
                    // and plain concatenation for string targets. For example, "12" and "3" give
                    // "15" into a decimal field and "123" into a string field.
                    case FormulaOperator.Add:
                        if (returnValueType == typeof(decimal)) {
                            result = (GetDecimal(firstOperand) + GetDecimal(secondOperand)).GetString();
                        } else if (returnValueType == typeof(string)) {
                            result = firstOperand + secondOperand;
                        }
                        break;

                    case FormulaOperator.Subtract:
                        if (returnValueType == typeof(decimal)) {
                            result = (GetDecimal(firstOperand) - GetDecimal(secondOperand)).GetString();
                        }
                        break;

                    case FormulaOperator.Multiply:
                        if (returnValueType == typeof(decimal)) {
                            result = (GetDecimal(firstOperand) * GetDecimal(secondOperand)).GetString();
                        }
                        break;

                    case FormulaOperator.Divide:
                        if (returnValueType == typeof(decimal)) {
                            result = (GetDecimal(firstOperand) / GetDecimal(secondOperand)).GetString();
                        }
                        break;

                    case FormulaOperator.Module:
                        if (returnValueType == typeof(decimal)) {
                            result = (GetDecimal(firstOperand) % GetDecimal(secondOperand)).GetString();
                        }
                        break;

                    case FormulaOperator.AddDays:
                        if (returnValueType == typeof(DateTime)) {
                            // The day count may be fractional because it is converted to double,
                            // so a second operand of 1.5 adds 36 hours.
                            double value = Convert.ToDouble(GetDecimal(secondOperand));

                            // The operand's text format picks the branch. Offset strings are
                            // shifted as DateTimeOffset and keep their offset. Date-only strings
                            // are written back with GetString(false), and anything else is parsed
                            // as a DateTime.
                            if (firstOperand.IsDateTimeOffset()) {
                                DateTimeOffset date = GetDateTimeOffset(firstOperand);
                                result = date.AddDays(value).GetString();
                            }
                            else if (firstOperand.IsDate()) {
                                DateTime date = GetDateTime(firstOperand);
                                result = date.AddDays(value).GetString(false);
                            }
                            else {
                                DateTime date = GetDateTime(firstOperand);
                                result = date.AddDays(value).GetString();
                            }
                        }
                        break;

                    case FormulaOperator.AddHours:
                        // Unlike the day, month and year cases, hour, minute and second additions
                        // also accept a TimeSpan target and have no separate date-only branch.
                        if (returnValueType == typeof(DateTime) || returnValueType == typeof(TimeSpan)) {
                            double value = Convert.ToDouble(GetDecimal(secondOperand));

                            if (firstOperand.IsDateTimeOffset()) {
                                DateTimeOffset date = GetDateTimeOffset(firstOperand);
                                result = date.AddHours(value).GetString();
                            }
                            else {
                                DateTime date = GetDateTime(firstOperand);
                                result = date.AddHours(value).GetString();
                            }
                        }
                        break;

                    case FormulaOperator.AddMinutes:
                        if (returnValueType == typeof(DateTime) || returnValueType == typeof(TimeSpan)) {
                            double value = Convert.ToDouble(GetDecimal(secondOperand));

                            if (firstOperand.IsDateTimeOffset()) {
                                DateTimeOffset date = GetDateTimeOffset(firstOperand);
                                result = date.AddMinutes(value).GetString();
                            }
                            else {
                                DateTime date = GetDateTime(firstOperand);
                                result = date.AddMinutes(value).GetString();
                            }
                        }
                        break;

                    case FormulaOperator.AddMonths:
                        if (returnValueType == typeof(DateTime)) {
                            // Months must be whole, and Convert.ToInt32 on a decimal rounds to the
                            // nearest integer with ties to even: 2.5 becomes 2 and 3.5 becomes 4.
                            int value = Convert.ToInt32(GetDecimal(secondOperand));

                            if (firstOperand.IsDateTimeOffset()) {
                                DateTimeOffset date = GetDateTimeOffset(firstOperand);
                                result = date.AddMonths(value).GetString();
                            }
                            else if (firstOperand.IsDate()) {
                                DateTime date = GetDateTime(firstOperand);
                                result = date.AddMonths(value).GetString(false);
                            }
                            else {
                                DateTime date = GetDateTime(firstOperand);
                                result = date.AddMonths(value).GetString();
                            }
                        }
                        break;

                    case FormulaOperator.AddSeconds:
                        if (returnValueType == typeof(DateTime) || returnValueType == typeof(TimeSpan)) {
                            double value = Convert.ToDouble(GetDecimal(secondOperand));

                            if (firstOperand.IsDateTimeOffset()) {
                                DateTimeOffset date = GetDateTimeOffset(firstOperand);
                                result = date.AddSeconds(value).GetString();
                            }
                            else {
                                DateTime date = GetDateTime(firstOperand);
                                result = date.AddSeconds(value).GetString();
                            }
                        }
                        break;

                    case FormulaOperator.AddYears:
                        if (returnValueType == typeof(DateTime)) {
                            int value = Convert.ToInt32(GetDecimal(secondOperand));

                            if (firstOperand.IsDateTimeOffset()) {
                                DateTimeOffset date = GetDateTimeOffset(firstOperand);
                                result = date.AddYears(value).GetString();
                            }
                            else if (firstOperand.IsDate()) {
                                DateTime date = GetDateTime(firstOperand);
                                result = date.AddYears(value).GetString(false);
                            }
                            else {
                                DateTime date = GetDateTime(firstOperand);
                                result = date.AddYears(value).GetString();
                            }
                        }
                        break;

                    case FormulaOperator.Unknown:
                    default:
                        // A plain assignment. An empty first operand is stored as empty, so a
                        // cleared field stays cleared instead of becoming 0 or false. Anything
                        // else is normalised to the target type, so "" stays "", but "abc" into a
                        // decimal field goes through ParseDecimal.
                        result = firstOperand == String.Empty ? firstOperand : GetValue(returnValueType, firstOperand);
                        break;
                }

                if (result == null) {
                    // The exception is caught by Execute, which reports the operation index and
                    // returns "NOK".
                    throw new InvalidOperationException();
                }

                // Clearing first means the field ends up holding exactly one instance, whatever it
                // held before, including multi-value fields.
                returnValue.Values.Clear();

                // Date-time results are taken to be local to the step's time zone. They are
                // converted to a UTC string ending in "Z", or to a "yyyy-MM-dd" string for
                // date-only controls, before they are stored.
                if (returnValue.DataType == typeof(DateTime) && result != String.Empty) {
                    result = GetValue(result, returnValue.TemplateData.ControlType, timeZone);
                }

                returnValue.AddValue(result);

                returnValue.Status = ItemStatus.Updated;
            }
            else {
                FlowRole roleReturnValue = flow.FindRole(operation.ReturnValue);

                if (roleReturnValue != null) {
                    // The first operand's members are the result for every operator except Add and
                    // Subtract, which combine them with the second operand's members.
                    List<IFlowRoleMember> result = GetMembers(operation.FirstOperand, flow);

                    switch (operation.Operator) {
                        case FormulaOperator.Add:
                            List<IFlowRoleMember> secondOperandMembers1 = GetMembers(operation.SecondOperand, flow);

                            // Union drops duplicates and Except removes matches, both using the
                            // members' own equality. For example, the members {A, B} combined with
                            // {B, C} give {A, B, C} for Add and {A} for Subtract.
                            result = result.Union(secondOperandMembers1).ToList();
                            break;

                        case FormulaOperator.Subtract:
                            List<IFlowRoleMember> secondOperandMembers2 = GetMembers(operation.SecondOperand, flow);

                            result = result.Except(secondOperandMembers2).ToList();
                            break;
                    }

                    roleReturnValue.Members.Clear();

                    // A single-user role keeps only the first member of the computed list and is
                    // left empty if the list is empty.
                    if (roleReturnValue.IsMultiUser) {
                        roleReturnValue.Members.AddRange(result);
                    }
                    else if (result.Count() > 0) {
                        roleReturnValue.Members.Add(result.First());
                    }

                    roleReturnValue.Status = ItemStatus.Updated;
                }
            }
        }

        /// <summary>
        /// Parses the stored string with the invariant culture. Date-only controls keep just the
        /// calendar date with no zone conversion. Any other control treats the parsed value as
        /// local time in the given zone and converts it to UTC.
        /// </summary>
        private static string GetValue(string localValue, ControlType controlType, string timeZone) {
            DateTime dateTime = DateTime.Parse(localValue, CultureInfo.InvariantCulture);

            if (controlType == ControlType.DateTimeFieldDateOnly) {
                return dateTime.ToString("yyyy-MM-dd");
            }
            else {
                return dateTime.ConvertTimeToUTC(timeZone).ToString(CultureInfo.InvariantCulture) + "Z";
            }
        }

        /// <summary>
        /// Turns an operand into a list of role members. A constant is read as a single user id,
        /// and Guid.Parse throws FormatException if the text is not a valid GUID. Field and Role
        /// operands are both looked up as roles, and that role's own Members list is returned.
        /// Functions and any other item type give an empty list.
        /// </summary>
        private static List<IFlowRoleMember> GetMembers(Operand operand, Flow flow) {
            switch (operand.ItemType) {
                case FormulaItemType.Constant:
                    return new List<IFlowRoleMember>() {
                        new User() {
                            Id = Guid.Parse(operand.ItemValue)
                        }
                    };

                case FormulaItemType.Field:
                case FormulaItemType.Role:
                    FlowRole role = flow.FindRole(operand.ItemId);
                    return role.Members;

                case FormulaItemType.Function:
                    FormulaSystemFunction function = operand.ItemFunction;
                    return new List<IFlowRoleMember>();

                default:
                    return new List<IFlowRoleMember>();
            }
        }

        /// <summary>
        /// Resolves an operand to a string. Constants and field values then pass through the
        /// operand's function, and a field that cannot be found yields an empty string rather than
        /// an error.
        /// </summary>
        private static string GetValue(Operand operand, Flow flow, string timeZone) {
            switch (operand.ItemType) {
                case FormulaItemType.Constant:
                    return GetValue(operand, operand.ItemValue, timeZone);

                case FormulaItemType.Field:
                    FlowData data = flow.FindData(operand.ItemId);
                    return data != null ? GetValue(operand, data, timeZone) : String.Empty;

                case FormulaItemType.Role:
                    FlowRole role = flow.FindRole(operand.ItemId);
                    string result = String.Empty;
                    // Joins member ids with ";" and no trailing separator, so two members give
                    // "id1;id2" and an empty role gives "".
                    for (int i = 0; i < role.Members.Count; i++) {
                        if (i > 0) {
                            result = result + ";";
                        }
                        result += role.Members[i].Id.ToString();
                    }
                    return result;

                case FormulaItemType.Function:
                    FormulaSystemFunction resourceFunction = operand.ItemFunction;

                    switch (resourceFunction) {
                        case FormulaSystemFunction.Now:
                            // Now is read from the shared timestamp source in UTC and shifted into
                            // the step's time zone before any date-part or text function is
                            // applied.
                            DateTime dateTimeNow = TimestampFactory.Instance.UTCNow;
                            DateTime localDateTimeNow = dateTimeNow.ConvertUTCDateTimeToTimeZone(timeZone);
                            return GetValue(operand, localDateTimeNow);

                        default:
                            return String.Empty;
                    }

                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Applies the operand's function to a single literal value. The aggregate functions have
        /// only one value to work on, so they just parse it as a decimal, and Count is always "1".
        /// </summary>
        private static string GetValue(Operand operand, string value, string timeZone) {
            switch (operand.Function) {
                case FormulaFunction.GetNumber:
                case FormulaFunction.Maximum:
                case FormulaFunction.Sum:
                case FormulaFunction.Average:
                    return value.ParseDecimal().GetString();

                case FormulaFunction.Count:
                    return "1";

                case FormulaFunction.GetYear:
                    // Through GetDateTime(value, timeZone), only offset-bearing strings are
                    // shifted into the zone; other date strings are used exactly as written.
                    DateTime year = GetDateTime(value, timeZone);
                    return year.Year.GetString();

                case FormulaFunction.GetMonth:
                    DateTime month = GetDateTime(value, timeZone);
                    return month.Month.GetString();

                case FormulaFunction.GetDay:
                    DateTime day = GetDateTime(value, timeZone);
                    return day.Day.GetString();

                case FormulaFunction.GetHour:
                    DateTime hour = GetDateTime(value, timeZone);
                    return hour.Hour.GetString();

                case FormulaFunction.GetMinute:
                    DateTime minute = GetDateTime(value, timeZone);
                    return minute.Minute.GetString();

                case FormulaFunction.GetSecond:
                    DateTime second = GetDateTime(value, timeZone);
                    return second.Second.GetString();

                case FormulaFunction.Left:
                    return Left(value, operand.Length);

                case FormulaFunction.Right:
                    return Right(value, operand.Length);

                case FormulaFunction.Middle:
                    return Middle(value, operand.StartIndex, operand.Length);

                case FormulaFunction.LeftTrim:
                    return value.TrimStart();

                case FormulaFunction.RightTrim:
                    return value.TrimEnd();

                case FormulaFunction.AllTrim:
                    return value.Trim();

                case FormulaFunction.Unknown:
                default:
                    return value;
            }
        }

        /// <summary>
        /// Applies the function to a field. The aggregate functions walk every stored instance,
        /// while the date-part, text and default cases read flowData.Value. Empty instances are
        /// skipped by the numeric folds, and empty values give "" for every date part.
        /// </summary>
        private static string GetValue(Operand operand, FlowData flowData, string timeZone) {
            switch (operand.Function) {
                case FormulaFunction.GetNumber:
                    // Starts at Decimal.MaxValue so that the smallest non-empty value wins. If no
                    // value was found, the sentinel is still in place and is replaced by 0, so
                    // "7", "", "3" gives "3" and all-empty gives "0".
                    decimal minimumValue = Decimal.MaxValue;
                    foreach (FlowDataInstance instance in flowData.Values) {
                        if (!String.IsNullOrEmpty(instance.Value)) {
                            decimal value = GetDecimal(instance.Value);
                            minimumValue = (value < minimumValue) ? value : minimumValue;
                        }
                    }
                    minimumValue = (minimumValue == Decimal.MaxValue) ? new decimal(0) : minimumValue;
                    return minimumValue.GetString();

                case FormulaFunction.Sum:
                    decimal sum = 0;
                    foreach (FlowDataInstance instance in flowData.Values) {
                        if (!String.IsNullOrEmpty(instance.Value)) {
                            sum = sum + GetDecimal(instance.Value);
                        }
                    }
                    return sum.GetString();

                case FormulaFunction.Count:
                    // Counts every stored instance, including those with empty values.
                    return flowData.Values.Count.GetString();

                case FormulaFunction.Average:
                    decimal average = 0;
                    foreach (FlowDataInstance instance in flowData.Values) {
                        if (!String.IsNullOrEmpty(instance.Value)) {
                            average = average + GetDecimal(instance.Value);
                        }
                    }
                    // Divides the sum of the non-empty values by the number of stored instances;
                    // with values "2" and "4", the result is 3.
                    return (average / flowData.Values.Count).GetString();

                case FormulaFunction.Maximum:
                    // Mirror of the minimum fold: the Decimal.MinValue sentinel becomes 0 when
                    // nothing was found, so "-5", "2" gives "2".
                    decimal maximumValue = Decimal.MinValue;
                    foreach (FlowDataInstance instance in flowData.Values) {
                        if (!String.IsNullOrEmpty(instance.Value)) {
                            decimal value = GetDecimal(instance.Value);
                            maximumValue = (value > maximumValue) ? value : maximumValue;
                        }
                    }
                    maximumValue = (maximumValue == Decimal.MinValue) ? new decimal(0) : maximumValue;
                    return maximumValue.GetString();

                case FormulaFunction.GetYear:
                    if (String.IsNullOrEmpty(flowData.Value)) {
                        return String.Empty;
                    }
                    // GetDate treats offset-free date-times as UTC and converts them into the
                    // step's time zone, so the hour returned is local to that zone. Date-only
                    // values are not shifted.
                    DateTime year = GetDate(flowData.Value, timeZone);
                    return year.Year.GetString();

                case FormulaFunction.GetMonth:
                    if (String.IsNullOrEmpty(flowData.Value)) {
                        return String.Empty;
                    }
                    DateTime month = GetDate(flowData.Value, timeZone);
                    return month.Month.GetString();

                case FormulaFunction.GetDay:
                    if (String.IsNullOrEmpty(flowData.Value)) {
                        return String.Empty;
                    }
                    DateTime day = GetDate(flowData.Value, timeZone);
                    return day.Day.GetString();

                case FormulaFunction.GetHour:
                    if (String.IsNullOrEmpty(flowData.Value)) {
                        return String.Empty;
                    }
                    DateTime hour = GetDate(flowData.Value, timeZone);
                    return hour.Hour.GetString();

                case FormulaFunction.GetMinute:
                    if (String.IsNullOrEmpty(flowData.Value)) {
                        return String.Empty;
                    }
                    DateTime minute = GetDate(flowData.Value, timeZone);
                    return minute.Minute.GetString();

                case FormulaFunction.GetSecond:
                    if (String.IsNullOrEmpty(flowData.Value)) {
                        return String.Empty;
                    }
                    DateTime second = GetDate(flowData.Value, timeZone);
                    return second.Second.GetString();

                case FormulaFunction.Left:
                    return Left(flowData.Value, operand.Length);

                case FormulaFunction.Right:
                    return Right(flowData.Value, operand.Length);

                case FormulaFunction.Middle:
                    return Middle(flowData.Value, operand.StartIndex, operand.Length);

                case FormulaFunction.LeftTrim:
                    return flowData.Value.TrimStart();

                case FormulaFunction.RightTrim:
                    return flowData.Value.TrimEnd();

                case FormulaFunction.AllTrim:
                    return flowData.Value.Trim();

                case FormulaFunction.Unknown:
                default:
                    // The type is read from the field's template. Date-time fields are converted
                    // from their stored UTC form into the step's time zone, so that later
                    // operations and the write-back in Operate work on local time.
                    if ( flowData.TemplateData.DataType == typeof(DateTime)) {
                        return String.IsNullOrEmpty(flowData.Value) ? String.Empty : GetDate(flowData.Value, timeZone).GetString();
                    }
                    else {
                        return flowData.Value;
                    }
            }
        }

        /// <summary>
        /// Applies the function to a computed date-time such as Now. Numeric aggregates return its
        /// tick count, and the text functions work on its GetString form.
        /// </summary>
        private static string GetValue(Operand operand, DateTime dateTime) {
            string value = dateTime.GetString();

            switch (operand.Function) {
                case FormulaFunction.GetNumber:
                case FormulaFunction.Maximum:
                case FormulaFunction.Sum:
                case FormulaFunction.Average:
                    return dateTime.Ticks.GetString();

                case FormulaFunction.Count:
                    return "1";

                case FormulaFunction.GetYear:
                    return dateTime.Year.GetString();

                case FormulaFunction.GetMonth:
                    return dateTime.Month.GetString();

                case FormulaFunction.GetDay:
                    return dateTime.Day.GetString();

                case FormulaFunction.GetHour:
                    return dateTime.Hour.GetString();

                case FormulaFunction.GetMinute:
                    return dateTime.Minute.GetString();

                case FormulaFunction.GetSecond:
                    return dateTime.Second.GetString();

                case FormulaFunction.Left:
                    return Left(value, operand.Length);

                case FormulaFunction.Right:
                    return Right(value, operand.Length);

                case FormulaFunction.Middle:
                    return Middle(value, operand.StartIndex, operand.Length);

                case FormulaFunction.LeftTrim:
                    return dateTime.GetString().TrimStart();

                case FormulaFunction.RightTrim:
                    return dateTime.GetString().TrimEnd();

                case FormulaFunction.AllTrim:
                    return dateTime.GetString().Trim();

                case FormulaFunction.Unknown:
                default:
                    return dateTime.GetString();
            }
        }

        /// <summary>
        /// Normalises a string to the canonical text form of a target type. For decimal and bool,
        /// an empty string is read as 0 and false, so "" becomes "0" or "False" instead of failing.
        /// Types other than decimal, DateTime, DateTimeOffset and bool are returned unchanged.
        /// </summary>
        private static string GetValue(Type type, string value) {
            if (type == typeof(decimal)) {
                return (String.IsNullOrEmpty(value) ? Decimal.Zero : value.ParseDecimal()).GetString();
            }
            else if (type == typeof(DateTime)) {
                return value.ParseDateTime().GetString();
            }
            else if (type == typeof(DateTimeOffset)) {
                return value.ParseDateTimeOffset().GetString();
            }
            else if (type == typeof(bool)) {
                return ((!String.IsNullOrEmpty(value) && value.ParseBoolean()).GetString());
            }
            else {
                return value;
            }
        }

        /// <summary>
        /// Going through the normaliser lets empty operands count as zero in arithmetic, so Add
        /// with "5" and "" gives 5.
        /// </summary>
        private static decimal GetDecimal(string value) {
            return GetValue(typeof(decimal), value).ParseDecimal();
        }

        /// <summary>
        /// Empty strings become false here, so And with "" and "true" gives false.
        /// </summary>
        private static bool GetBoolean(string value) {
            return GetValue(typeof(bool), value).ParseBoolean();
        }

        private static DateTimeOffset GetDateTimeOffset(string value) {
            return GetValue(typeof(DateTimeOffset), value).ParseDateTimeOffset();
        }

        private static DateTime GetDateTime(string value) {
            return GetValue(typeof(DateTime), value).ParseDateTime();
        }

        /// <summary>
        /// Only strings that carry an offset are converted. They go to UTC and then into the zone,
        /// while plain date-time strings are returned as parsed, with no zone change.
        /// </summary>
        private static DateTime GetDateTime(string value, string timeZone) {
            if (value.IsDateTimeOffset()) {
                return GetDateTimeOffset(value).UtcDateTime.ConvertUTCDateTimeToTimeZone(timeZone);
            }

            return GetDateTime(value);
        }

        /// <summary>
        /// Unlike GetDateTime(value, timeZone), this treats offset-free date-times as UTC before
        /// converting them into the zone. Date-only strings are returned as parsed, so a calendar
        /// date is never moved across midnight by the offset.
        /// </summary>
        private static DateTime GetDate(string value, string timeZone) {
            if (value.IsDate()) {
                return DateTime.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
            }

            DateTime date;

            if (value.IsDateTimeOffset()) {
                date = value.ParseDateTimeOffset().UtcDateTime;
            }
            else {
                date = DateTime.SpecifyKind(value.ParseDateTime(), DateTimeKind.Utc);
            }

            return date.ConvertUTCDateTimeToTimeZone(timeZone);
        }

        /// <summary>
        /// The execution points are a fixed 5, whatever the configuration or the number of
        /// operations.
        /// </summary>
        protected override void SetExecutionPoints(StepConfigBase configuration) {
            CurrentExecutionPoints = (decimal)5.0;
        }
    }
}
