using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pulls values for known names out of a quoted response string without a full parser.
/// </summary>
public class BaseResponseParser {

	//Token names we want to read in the response we got.
	public List<string> VisibleTokenNames;

    //Store the tokens values in a dictionary.
    public Dictionary<string, string> mVisibleTokens;

    //What kind of response where expecting.
    public string Type;

	/// <summary>
	/// Each value is read after its name and skips three more characters before reading up to the
	/// next double quote. For "id":"42", the value read is 42. A name the response lacks is
	/// skipped. Add throws if the same name is listed twice.
	/// </summary>
	public void setValues(string response)
    {

        foreach (string key in VisibleTokenNames)
        {
            //Get the starting index of the tokenname in the response.  Add on the length so we get past the token name and the ".
            int startPos = response.IndexOf(key);
            if (startPos == -1)
            {
                continue;
            }
            startPos += key.Length + 3;
            //Get the ending index of the value within the response, now get the length and grab the substring.  
            int endPos = response.IndexOf('\"', startPos);
            string value = response.Substring(startPos, endPos - startPos);

            //Add the values to the dictionary.
            mVisibleTokens.Add(key, value);
        }
    }

    /// <summary>
    /// Lists only names that have a value, each shown as "name : value" and followed by two spaces.
    /// </summary>
    public string getOutput()
    {

        string printValue = string.Empty;

        string value;
        foreach (string key in VisibleTokenNames)
        {
            if (mVisibleTokens.TryGetValue(key, out value))
            {
                printValue += (key + " : " + value + "  ");
            }
        }

        return printValue;
    }

    public void printTokens()
    {
        foreach (KeyValuePair<string, string> token in mVisibleTokens)
        {
            Debug.Log(token.Key.ToString() + "  -  " + token.Value.ToString());
        }
    }
}
