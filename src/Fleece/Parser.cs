using System.Linq;
using UnityEngine;

namespace Fleece
{
	/// <summary>Reads a passage's text one line at a time and replaces each `{command args}` in it with what the command inserts. The base commands are `set`, `get` and `if` over `$variables`; a parser adds its own on top.</summary>
	public abstract class Parser : ScriptableObject
	{
		public enum Operator { Equal, NotEqual, Less, Greater, LEqual, GEqual, To }

		/// <summary>What the command being run puts in its place in the text.</summary>
		[System.NonSerialized]
		public string commandInsertString = string.Empty;
		/// <summary>A message from the command being run; when left set it goes to Debug.Log.</summary>
		[System.NonSerialized]
		public string debugStringValue = string.Empty;

		/// <summary>`$name`, or `!$name` negated.</summary>
		public bool IsVariable(string arg)
		{
			return arg.StartsWith("$") || IsNegatedVariable(arg);
		}
		public bool IsNegatedVariable(string arg)
		{
			return arg.StartsWith("!$");
		}
		public string VariableName(string arg)
		{
			return arg.Substring(arg.IndexOf('$') + 1);
		}

		public abstract bool Evaluate(string arg0, bool negateArg0, Operator op, string arg1, bool negateArg1, bool arg1isVariable);
		public abstract string StringValue(string arg0, bool negate);
		public abstract void SetValue(string arg0, Operator op, string arg1, bool negateArg1, bool arg1isVariable);

		/// <summary>Runs `{set $v to VALUE}` (only when executing), `{get $v}`, `{if $v}` and `{if $v OP VALUE}`, with OP one of == != &lt; &gt; &lt;= &gt;=.</summary>
		public virtual void RunCommand(string command, string[] args, bool appIsPlayingAndExecute, Passage passage)
		{
			switch (command)
			{
				case "set":
					if (appIsPlayingAndExecute && CheckArguments(args, 3))
					{
						SetValue(VariableName(args[0]), ToOperator(args[1]), Argument(args[2]), IsNegatedVariable(args[2]), IsVariable(args[2]));
					}
					break;
				case "get":
					if (CheckArguments(args, 1))
					{
						commandInsertString = StringValue(VariableName(args[0]), IsNegatedVariable(args[0]));
					}
					break;
				case "if":
					// A lone variable is tested for being true.
					if (args.Length == 1)
					{
						if (CheckArguments(args, 1))
						{
							commandInsertString = Evaluate(VariableName(args[0]), IsNegatedVariable(args[0]), Operator.Equal, "True", false, false).ToString();
						}
					}
					else if (CheckArguments(args, 3))
					{
						commandInsertString = Evaluate(VariableName(args[0]), IsNegatedVariable(args[0]), ToOperator(args[1]), Argument(args[2]), IsNegatedVariable(args[2]), IsVariable(args[2])).ToString();
					}
					break;
			}
		}

		/// <summary>Moves the next line of drawstring.leftover into drawstring.text with its commands replaced, skipping lines that are left empty. The text is empty when no line is left.</summary>
		public void Parse(Drawstring drawstring, bool execute, Passage passage)
		{
			drawstring.text = string.Empty;
			while (drawstring.text.Length == 0 && drawstring.leftover.Length > 0)
			{
				drawstring.lineEnd = drawstring.leftover.IndexOf('\n');
				string line = drawstring.lineEnd < 0 ? drawstring.leftover : drawstring.leftover.Substring(0, drawstring.lineEnd);
				drawstring.leftover = drawstring.lineEnd < 0 ? string.Empty : drawstring.leftover.Substring(drawstring.lineEnd + 1);
				line = ReplaceCommands(line.TrimEnd('\r'), execute, passage, drawstring);
				if (line.Trim().Length > 0)
				{
					drawstring.text = line;
				}
			}
		}

		/// <summary>Replaces each command of the line with its commandInsertString. The drawstring's RunCommandEvent is asked first.</summary>
		internal string ReplaceCommands(string line, bool execute, Passage passage, Drawstring drawstring)
		{
			int start = line.IndexOf('{');
			while (start > -1)
			{
				int end = line.IndexOf('}', start);
				if (end < 0)
				{
					break;
				}
				string[] words = line.Substring(start + 1, end - start - 1).Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
				commandInsertString = string.Empty;
				debugStringValue = string.Empty;
				if (words.Length > 0)
				{
					string[] args = words.Skip(1).ToArray();
					if (drawstring == null || !drawstring.RunCommand(words[0], args, this, passage))
					{
						RunCommand(words[0], args, execute && Application.isPlaying, passage);
					}
				}
				if (!string.IsNullOrEmpty(debugStringValue))
				{
					Debug.Log(debugStringValue);
				}
				string insert = commandInsertString ?? string.Empty;
				line = line.Substring(0, start) + insert + line.Substring(end + 1);
				start = line.IndexOf('{', start + insert.Length);
			}
			return line;
		}

		private bool CheckArguments(string[] args, int count)
		{
			if (args.Length != count)
			{
				debugStringValue = "[INVALID AMOUNT OF ARGUMENTS]";
				return false;
			}
			if (!IsVariable(args[0]))
			{
				debugStringValue = "[ARG0 IS NOT A VARIABLE]";
				return false;
			}
			return true;
		}

		/// <summary>A variable's name, or the literal as it is.</summary>
		private string Argument(string arg)
		{
			return IsVariable(arg) ? VariableName(arg) : arg;
		}

		private Operator ToOperator(string op)
		{
			switch (op)
			{
				case "==": return Operator.Equal;
				case "!=": return Operator.NotEqual;
				case "<": return Operator.Less;
				case ">": return Operator.Greater;
				case "<=": return Operator.LEqual;
				case ">=": return Operator.GEqual;
				case "to": return Operator.To;
			}
			debugStringValue = "[INVALID OPERATOR]";
			// An unknown operator compares as nothing: SetValue refuses it and Evaluate gives False.
			return (Operator)(-1);
		}
	}
}
