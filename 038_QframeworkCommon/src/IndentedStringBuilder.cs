using System.Text;

namespace Qframework.Common
{
	/// <summary>
	/// A StringBuilder for generated code: every line begins with the current indentation, four
	/// spaces a level. Text with line breaks is indented line by line; empty lines stay empty.
	/// </summary>
	public class IndentedStringBuilder
	{
		private const string IndentText = "    ";
		private readonly StringBuilder builder = new StringBuilder();
		private int level;
		private bool atLineStart = true;

		public void Indent()
		{
			level++;
		}

		public void Unindent()
		{
			if (level > 0)
			{
				level--;
			}
		}

		public IndentedStringBuilder Append(string value)
		{
			foreach (char c in value ?? string.Empty)
			{
				if (atLineStart && c != '\n' && c != '\r')
				{
					for (int i = 0; i < level; i++)
					{
						builder.Append(IndentText);
					}
					atLineStart = false;
				}
				builder.Append(c);
				if (c == '\n')
				{
					atLineStart = true;
				}
			}
			return this;
		}

		public IndentedStringBuilder AppendFormat(string format, params object[] args)
		{
			return Append(string.Format(format, args));
		}

		public IndentedStringBuilder AppendLine()
		{
			return Append("\n");
		}

		public IndentedStringBuilder AppendLine(string value)
		{
			return Append(value).Append("\n");
		}

		public IndentedStringBuilder AppendLineFormat(string format, params object[] args)
		{
			return AppendLine(string.Format(format, args));
		}

		public override string ToString()
		{
			return builder.ToString();
		}
	}
}
