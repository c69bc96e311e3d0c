/*
 * Turns command-line arguments into a dictionary from switch name to value. A switch name is held
 * as pending across arguments, so its value may come in the next argument. A switch that gets no
 * value is stored as the string "True". StringDictionary ignores key case, and only the first
 * occurrence of a name is kept.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Specialized;

namespace Certes.Util
{
	/// <summary>
	/// Summary description for CommandLineArguments.
	/// </summary>
	public class CommandLineArguments
	{
		/// <param name="args"></param>
		public CommandLineArguments(string[] args)
		{
			_parameters = new StringDictionary();

			// Splits on a leading -, -- or / and on the first = or : after it, into at most three
			// parts; "/out=a:b" gives "", "out" and "a:b", "-v" gives "" and "v", and a bare word
			// such as C:\dir or http://host gives one part.
			Regex regSplitter = new Regex("^-{1,2}|^/|(?<=^(?:-{1,2}|/)[^=:]*)[=:]", 
				RegexOptions.IgnoreCase | RegexOptions.Compiled);

			// Removes one optional quote character from each end of a value.
			Regex regQuotes = new Regex("^['\"]?(.*?)['\"]?$", 
				RegexOptions.IgnoreCase | RegexOptions.Compiled);

			string Parameter = null;

			foreach(string arg in args)
			{
				string[] Parts = regSplitter.Split(arg, 3);

				switch (Parts.Length)
				{
					// A lone word is the value of the pending switch; when no switch is pending,
					// the word is dropped.
					case 1:
						if (Parameter != null)
						{
							if (!_parameters.ContainsKey(Parameter))
							{
								Parts[0] = regQuotes.Replace(Parts[0],"$1");
								_parameters.Add(Parameter, Parts[0]);
							}

							Parameter = null;
						}
						break;

					case 2:
						// A new switch ends the pending one, which is then stored as a flag.
						if (Parameter != null)
						{
							if (!_parameters.ContainsKey(Parameter))
								_parameters.Add(Parameter, bool.TrueString);
						}

						Parameter = Parts[1];
						break;

					case 3:

						if (Parameter != null)
						{
							if (!_parameters.ContainsKey(Parameter))
								_parameters.Add(Parameter, bool.TrueString);
						}

						Parameter = Parts[1];

						if (!_parameters.ContainsKey(Parameter))
						{
							Parts[2] = regQuotes.Replace(Parts[2], "$1");
							_parameters.Add(Parameter, Parts[2]);
						}

						Parameter = null;
						break;

				}
			}
			
			// A switch still pending after the last argument is a flag.
			if (Parameter != null)
			{
				if (!_parameters.ContainsKey(Parameter))
					_parameters.Add(Parameter, bool.TrueString);
			}
		}


		public override string ToString()
		{
			StringBuilder args = new StringBuilder();
			
			foreach (DictionaryEntry entry in _parameters)
			{
				args.Append((entry.Key.ToString() + " = " + entry.Value.ToString()));
			}

			return args.ToString();
		}

		public string this [string Param]
		{
			get
			{
				// StringDictionary returns null for a name that was not given.
				return (_parameters[Param]);
			}
		}

		public int Count
		{
			get
			{
				return _parameters.Count;
			}
		}

		private StringDictionary _parameters;
	}
}
