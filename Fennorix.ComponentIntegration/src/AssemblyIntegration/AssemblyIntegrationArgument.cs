using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Fennorix.ComponentIntegration.Interfaces;

namespace Fennorix.ComponentIntegration.AssemblyIntegration
{
	/// <summary>
	/// An argument of a call into code (an assembly member, a web method). An input argument
	/// generates the expression of its value; a return argument generates the statements that store
	/// the result in the bound parameters, as a format whose {0} stands for the result object.
	/// </summary>
	public class AssemblyIntegrationArgument : IIntegrationArgument
	{
		public AssemblyIntegrationArgument(IIntegrationCall integrationCall)
		{
			IntegrationCall = integrationCall;
			ArgumentDirection = ParameterDirection.Input;
		}

		public string Name { get; set; }

		public string DisplayName { get; set; }

		public Type DataType { get; set; }

		public ParameterDirection? ArgumentDirection { get; set; }

		public bool ByReference { get; set; }

		public bool IsReturn { get; set; }

		public IntegrationParameter Parameter { get; set; }

		public ObjectTree DynamicDataType { get; set; }

		public IIntegrationCall IntegrationCall { get; }

		/// <summary>
		/// Input: the bound parameter's value, else the value of DynamicDataType (a bound node's
		/// parameter, or a dictionary of its members), else "null". Return: one assignment per
		/// bound node, reading the node's path below {0}, or "null" when nothing is bound.
		/// </summary>
		public string GenerateCode()
		{
			if (IsReturn || ArgumentDirection == ParameterDirection.ReturnValue)
			{
				var code = new StringBuilder();
				if (Parameter != null)
				{
					code.Append(Assignment(Parameter, "{0}"));
				}
				if (DynamicDataType != null)
				{
					foreach (ObjectTree member in DynamicDataType.SubProperties ?? new List<ObjectTree>())
					{
						AppendAssignments(code, member, "{0}");
					}
				}
				return code.Length > 0 ? code.ToString() : "null";
			}

			if (Parameter != null)
			{
				return ParameterValue(Parameter);
			}
			return DynamicDataType != null ? ValueExpression(DynamicDataType) : "null";
		}

		private static string ValueExpression(ObjectTree node)
		{
			if (node.Parameter != null)
			{
				return ParameterValue(node.Parameter);
			}
			if (node.SubProperties == null || node.SubProperties.Count == 0)
			{
				return "null";
			}

			var members = new List<string>();
			foreach (ObjectTree member in node.SubProperties)
			{
				members.Add("{ \"" + Escape(member.Name) + "\", " + ValueExpression(member) + " }");
			}
			return "new Dictionary<string,object> { " + string.Join(", ", members) + " }";
		}

		private static void AppendAssignments(StringBuilder code, ObjectTree node, string path)
		{
			// The path goes through string.Format later, so braces in member names are doubled.
			string nodePath = path + "[\"" + Escape(node.Name).Replace("{", "{{").Replace("}", "}}") + "\"]";
			if (node.Parameter != null)
			{
				code.Append(Assignment(node.Parameter, nodePath));
			}
			foreach (ObjectTree member in node.SubProperties ?? new List<ObjectTree>())
			{
				AppendAssignments(code, member, nodePath);
			}
		}

		private static string Assignment(IntegrationParameter parameter, string source)
		{
			return "GetParameterData(\"" + Escape(parameter.Name).Replace("{", "{{").Replace("}", "}}") + "\").Value = " + source + "?.ToString();\n";
		}

		private static string ParameterValue(IntegrationParameter parameter)
		{
			return "GetParameterData(\"" + Escape(parameter.Name) + "\").Value";
		}

		private static string Escape(string value)
		{
			return (value ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
		}
	}
}
