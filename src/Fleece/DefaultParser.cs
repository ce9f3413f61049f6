using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

namespace Fleece
{
	/// <summary>A starting point for a project that adds commands, including `test`, `add`, `coin`, `linkcoin` and `linkCount`.</summary>
	[CreateAssetMenu(fileName = "Fleece Default Parser", menuName = "Fleece/Default Parser", order = 1)]
	public class DefaultParser : Parser
	{
		/// <summary>A list of all bool data that can be used.</summary>
		public BoolData[] bools;
		/// <summary>A list of all int data that can be used.</summary>
		public IntData[] ints;
		/// <summary>A list of all string data that can be used.</summary>
		public StringData[] strings;

		private BoolData tmpBoolData0;
		private IntData tmpIntData0;
		private StringData tmpStringData0;

		/// <summary>
		/// Runs the commands of the base Parser, then the commands added by this parser: `test`, `add`, `coin`, `linkcoin` and `linkCount`.</summary>
		/// <description>`test` inserts "It worked!" and logs "It works!" when executing.
		/// `add` adds the value of the second argument to the integer variable named in the first argument.
		/// `coin` returns "True" or "False" with an equal chance.
		/// `linkcoin` returns "True" with a chance of one over the amount of links in the current passage.
		/// `linkCount` returns the amount of links in the current passage, or "-1" when there is no passage.</description>
		/// <param name="command">The command name.</param>
		/// <param name="args">Arguments for the provided command.</param>
		/// <param name="appIsPlayingAndExecute">Whether to execute commands that modify the story or not.</param>
		/// <param name="passage">The passage that the command is executed within.</param>
		public override void RunCommand(string command, string[] args, bool appIsPlayingAndExecute, Passage passage)
		{
			// The base commands run first, so a name handled in both places is processed by the
			// base and then by this switch.
			base.RunCommand(command, args, appIsPlayingAndExecute, passage);
			switch (command)
			{
				case "test":
					// The insert text is set even when not executing, so a preview still shows
					// what the command would produce.
					commandInsertString = "It worked!";
					if(appIsPlayingAndExecute)
					{
						Debug.Log("It works!");
					}
					break;
				case "add":
					// Add changes story state, so it runs only during play and is skipped when the
					// passage is only being previewed.
					if (appIsPlayingAndExecute)
					{
						Add(args);
					}
					break;
				case "coin":
					Coin(args);
					break;
				case "linkcoin":
					LinkCoin(args, passage);
					break;
				case "linkCount":
					if(passage != null)
					{
						commandInsertString = passage.links.Count.ToString();
					}
					else
					{
						commandInsertString = "-1";
					}
					break;
			}
		}

		private void LinkCoin(string[] args, Passage myPassage)
		{
			if (args.Length != 0)
			{
				debugStringValue = "[INVALID AMOUNT OF ARGUMENTS]";
				return;
			}
			
			// With 4 links the chance is 1/4. No passage gives "False", and zero links gives
			// 1/0 = infinity, so the result is always "True".
			commandInsertString = ((myPassage != null && UnityEngine.Random.value < (1f / myPassage.links.Count)) ? "True" : "False");
		}
		private void Coin(string[] args)
		{
			if (args.Length != 0)
			{
				debugStringValue = "[INVALID AMOUNT OF ARGUMENTS]";
				return;
			}

			commandInsertString = ((UnityEngine.Random.value < 0.5f) ? "True":"False");
		}
		private void Add(string[] args)
		{
			if (args.Length != 2)
			{
				debugStringValue = "[INVALID AMOUNT OF ARGUMENTS]";
				return;
			}
			if (!IsVariable(args[0]))
			{
				debugStringValue = "[ARG0 IS NOT A VARIABLE]";
				return;
			}
			string tmpString0 = VariableName(args[0]);
			tmpIntData0 = GetIntData(tmpString0);
			if (tmpIntData0 == null)
			{
				debugStringValue = "[ARG0 IS NOT A KNOWN VARIABLE]";
				return;
			}

			// Only a variable in the second argument can be negated; a literal like "-3" is
			// handled by int.TryParse itself.
			if (IsVariable(args[1]))
			{
				string tmpString1 = VariableName(args[1]);
				bool tmpNegate1 = IsNegatedVariable(args[1]);
				tmpIntData1 = GetIntData(tmpString1);
				if (tmpIntData1 != null)
				{
					// The sum is not checked for overflow, so it wraps around at int limits.
					tmpIntData0.data += tmpNegate1 ? -tmpIntData1.data : tmpIntData1.data;
				}
				else
				{
					debugStringValue = "[ARG1 IS NOT A REGISTERED INTEGER]";
				}
			}
			else
			{
				tmpIntData1 = new IntData();
				if (int.TryParse(args[1], out tmpIntData1.data))
				{
					tmpIntData0.data += tmpIntData1.data;
				}
				else
				{
					debugStringValue = "[ARG1 IS NOT AN INTEGER]";
				}
			}
		}

		public override bool Evaluate(string arg0, bool negateArg0, Parser.Operator op, string arg1, bool negateArg1, bool arg1isVariable)
		{
			// Lookup order is bool, then int, then string; if the same name is used in two lists,
			// the first match hides the others. A failed parse also falls through to the next
			// type.
			tmpBoolData0 = GetBoolData(arg0);
			if (tmpBoolData0 != null)
			{
				if (arg1isVariable)
				{
					tmpBoolData1 = GetBoolData(arg1);
					if (tmpBoolData1 != null)
					{
						// A failed bool lookup for arg1 sets the debug text and then continues to
						// the int and string checks, so the last message written wins.
						return CompareBoolData(tmpBoolData0, negateArg0, op, tmpBoolData1, negateArg1);
					}
					debugStringValue = "[BOOLEAN VARIABLE 1 NAMED '" + arg1 + "' NOT FOUND]";
				}
				else
				{
					tmpBoolData1 = new BoolData();
					if (bool.TryParse(arg1, out tmpBoolData1.data))
					{
						return CompareBoolData(tmpBoolData0, negateArg0, op, tmpBoolData1, negateArg1);
					}
					debugStringValue = "[VARIABLE 1 '" + arg1 + "' IS NOT A BOOLEAN]";
				}
			}
			tmpIntData0 = GetIntData(arg0);
			if (tmpIntData0 != null)
			{
				if (arg1isVariable)
				{
					tmpIntData1 = GetIntData(arg1);
					if (tmpIntData1 != null)
					{
						return CompareIntData(tmpIntData0, negateArg0, op, tmpIntData1, negateArg1);
					}
					debugStringValue = "[INTEGER VARIABLE 1 NAMED '" + arg1 + "' NOT FOUND]";
				}
				else
				{
					tmpIntData1 = new IntData();
					if (int.TryParse(arg1, out tmpIntData1.data))
					{
						return CompareIntData(tmpIntData0, negateArg0, op, tmpIntData1, negateArg1);
					}
					debugStringValue = "[VARIABLE 1 '" + arg1 + "' IS NOT AN INTEGER]";
				}
			}
			tmpStringData0 = GetStringData(arg0);
			if (tmpStringData0 != null)
			{
				if (arg1isVariable)
				{
					tmpStringData1 = GetStringData(arg1);
					if (tmpStringData1 != null)
					{
						// String comparisons ignore both negate flags.
						return CompareStringData(tmpStringData0, op, tmpStringData1);
					}
					debugStringValue = "[STRING VARIABLE 1 NAMED '" + arg1 + "' NOT FOUND]";
				}
				else
				{
					tmpStringData1 = new StringData();
					tmpStringData1.data = arg1;
					// A literal string is compared exactly as given, with no parsing, so this
					// branch never fails.
					return CompareStringData(tmpStringData0, op, tmpStringData1);
				}
			}
			debugStringValue = "[VARIABLE 0 NAMED '" + arg0 + "' NOT FOUND]";
			return false;
		}

		public override string StringValue(string arg0, bool negate)
		{
			tmpBoolData0 = GetBoolData(arg0);
			if (tmpBoolData0 != null)
			{
				// XOR with negate: true with negate gives "False".
				return (tmpBoolData0.data != negate).ToString();
			}
			tmpIntData0 = GetIntData(arg0);
			if (tmpIntData0 != null)
			{
				// With negate, the int is shown negated; for int.MinValue the negation overflows
				// and stays the same.
				return (negate?-tmpIntData0.data:tmpIntData0.data).ToString();
			}
			tmpStringData0 = GetStringData(arg0);
			if (tmpStringData0 != null)
			{
				return tmpStringData0.data;
			}
			debugStringValue = "[VARIABLE NAMED '" + arg0 + "' NOT FOUND]";
			return string.Empty;
		}

		public override void SetValue(string arg0, Parser.Operator op, string arg1, bool negateArg1, bool arg1isVariable)
		{
			// Only the To operator assigns a value; every other operator leaves all variables
			// unchanged.
			if (op != Parser.Operator.To)
			{
				debugStringValue = "[INVALID OPERATOR]";
				return;
			}

			tmpBoolData0 = GetBoolData(arg0);
			if (tmpBoolData0 != null) //Set boolData
			{
				if (arg1isVariable)
				{
					tmpBoolData1 = GetBoolData(arg1);
					if (tmpBoolData1 != null)
					{
						// A bool copied from another variable applies negateArg1, as the literal
						// branch does.
						tmpBoolData0.data = (tmpBoolData1.data != negateArg1);
					}
					else debugStringValue = "[VARIABLE 1 NAMED '" + arg1 + "' NOT FOUND]";
				}
				else
				{
					tmpBoolData1 = new BoolData();
					if (bool.TryParse(arg1, out tmpBoolData1.data))
					{
						tmpBoolData0.data = (tmpBoolData1.data != negateArg1);
					}
					else debugStringValue = "[VARIABLE 1 '" + arg1 + "' IS NOT A BOOLEAN]";
				}
				return;
			}
			tmpIntData0 = GetIntData(arg0);
			if (tmpIntData0 != null) //Set intData
			{
				if (arg1isVariable)
				{
					tmpIntData1 = GetIntData(arg1);
					if (tmpIntData1 != null)
					{
						tmpIntData0.data = (negateArg1?-tmpIntData1.data:tmpIntData1.data);
					}
					else debugStringValue = "[VARIABLE 1 NAMED '" + arg1 + "' NOT FOUND]";
				}
				else
				{
					tmpIntData1 = new IntData();
					if (int.TryParse(arg1, out tmpIntData1.data))
					{
						tmpIntData0.data = (negateArg1 ? -tmpIntData1.data : tmpIntData1.data);
					}
					else debugStringValue = "[VARIABLE 1 '" + arg1 + "' IS NOT AN INTEGER]";
				}
				return;
			}
			tmpStringData0 = GetStringData(arg0);
			if (tmpStringData0 != null) //Set stringData
			{
				if (arg1isVariable)
				{
					tmpStringData1 = GetStringData(arg1);
					if (tmpStringData1 != null)
					{
						// String assignment ignores negateArg1.
						tmpStringData0.data = tmpStringData1.data;
					}
					else debugStringValue = "[VARIABLE 1 NAMED '" + arg1 + "' NOT FOUND]";
				}
				else
				{
					tmpStringData0.data = arg1;
				}
				return;
			}
			debugStringValue = "[VARIABLE 0 NAMED '" + arg0 + "' NOT FOUND]";
		}

		/// <summary>
		/// These scratch objects are reused between calls, so any reference to them is overwritten
		/// by the next evaluation.
		/// </summary>
		private BoolData tmpBoolData1 = new BoolData();
		private IntData tmpIntData1 = new IntData();
		private StringData tmpStringData1 = new StringData();

		public BoolData GetBoolData(string name)
		{
			// Lookups are linear and case-sensitive, and the first match by name wins.
			for (int i = 0; i < bools.Length; i++)
			{
				if (name == bools[i].name) return bools[i];
			}
			return null;
		}
		public IntData GetIntData(string name)
		{
			for (int i = 0; i < ints.Length; i++)
			{
				if (name == ints[i].name) return ints[i];
			}
			return null;
		}
		public StringData GetStringData(string name)
		{
			for (int i = 0; i < strings.Length; i++)
			{
				if (name == strings[i].name) return strings[i];
			}
			return null;
		}
		/// <summary>Returns `true` if the two booleans are equal/unequal.</summary>
		public bool CompareBoolData(BoolData data0, bool negate0, Parser.Operator op, BoolData data1, bool negate1)
		{
			switch (op)
			{
				// Each side is XORed with its negate flag before the values are compared.
				case Parser.Operator.Equal: return ((data0.data != negate0) == (data1.data != negate1));
				case Parser.Operator.NotEqual: return ((data0.data != negate0) != (data1.data != negate1));
				// Ordering operators have no meaning for bools, so they return false.
				default: return false;
			}
		}
		/// <summary>Returns `true` if the two numbers are equal/unequal, or one is lesser/greater than the other.</summary>
		public bool CompareIntData(IntData data0, bool negate0, Parser.Operator op, IntData data1, bool negate1)
		{
			switch (op)
			{
				// Negating int.MinValue overflows back to itself, which affects the comparison.
				case Parser.Operator.Equal: return (negate0?-data0.data:data0.data) == (negate1?-data1.data:data1.data);
				case Parser.Operator.NotEqual: return (negate0 ? -data0.data : data0.data) != (negate1 ? -data1.data : data1.data);
				case Parser.Operator.Less: return (negate0 ? -data0.data : data0.data) < (negate1 ? -data1.data : data1.data);
				case Parser.Operator.Greater: return (negate0 ? -data0.data : data0.data) > (negate1 ? -data1.data : data1.data);
				case Parser.Operator.LEqual: return (negate0 ? -data0.data : data0.data) <= (negate1 ? -data1.data : data1.data);
				case Parser.Operator.GEqual: return (negate0 ? -data0.data : data0.data) >= (negate1 ? -data1.data : data1.data);
				default: return false;
			}
		}
		public bool CompareStringData(StringData data0, Parser.Operator op, StringData data1)
		{
			switch (op)
			{
				case Parser.Operator.Equal: return data0.data == data1.data;
				case Parser.Operator.NotEqual: return data0.data != data1.data;
				default: return false;
			}
		}

		/// <summary>A Bool Variable that can be set and gotten in a Fleece story via the commands `set` and `get`.</summary>
		[System.Serializable]
		public class BoolData
		{
			public string name;

			/// <summary>The variable's unique bool.</summary>
			public bool data;
		}
		/// <summary>An Integer Variable that can be set and gotten in a Fleece story via the commands `set` and `get`.</summary>
		[System.Serializable]
		public class IntData
		{
			public string name;
			public int data;
		}
		/// <summary>A String Variable that can be set and gotten in a Fleece story via the commands `set` and `get`.</summary>
		[System.Serializable]
		public class StringData
		{
			public string name;
			public string data;
		}
	}
}
