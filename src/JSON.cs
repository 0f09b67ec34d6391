using System;
using UnityEngine;
using System.Collections;

public static class StringExtensions {

	/// <summary>
	/// &amp;amp; is replaced last so that "&amp;amp;lt;" becomes "&amp;lt;" rather than "&lt;".
	/// </summary>
	public static string UnescapeXML(this string s){
		if (string.IsNullOrEmpty(s)) { return s; }
		//ampersands have to go LAST 
		var sb = s;
		sb = sb.Replace("&apos;","'");
		sb = sb.Replace("&quot;","\"");
		sb = sb.Replace("&gt;",">");
		sb = sb.Replace("&lt;","<");
		sb = sb.Replace("&amp;","&");

		return sb;
	}
}

public class JSON : MonoBehaviour 
{
	/// <summary>
	/// Objects become Hashtables and arrays become ArrayLists; every value, including numbers, true
	/// and null, is kept as a string. stack holds the containers to return to on ']' or '}'.
	/// </summary>
	public static System.Collections.Hashtable ParseJSON(string json)
	{
		Hashtable hash = new Hashtable();
		ArrayList stack = new ArrayList();
		ArrayList arr = new ArrayList();
		char ctoken = '\"' ;
		
		bool incontent = false;
		bool inquote = false;
		string content = string.Empty;
		string name = string.Empty;
		
		bool arrayOfArrays = false;

		// Skips the first and last characters (the outer braces), so the top-level object is hash
		// itself and is never pushed.
		for(int i=1;i<json.Length-1;i++)
		{
			if(json[i]==ctoken)
			{
				if(inquote) { 
					inquote = false;
					incontent = true;
				} else {
					inquote = true;
					content = string.Empty;
				}
			}
			else if(inquote)
			{
				// Inside quotes every character, including braces, colons and commas, is kept as
				// text; a backslash keeps the character after it too, so an escaped quote does not
				// end the string.
				if(json[i]=='\\')
					content+=json[i++];
				content+=json[i];
				continue;
			}
			else if(json[i]=='{')
			{
				//nested object literal e.g.
				//"nested1": {
				//      "prop1": "Ripper",
				//	    "nested2": {
				//      	"prop2": 00.123E+2
				//      }, 
				//		"array": [
				//			987, "Stray Cat Strut", false, null
				//		], 
				//	    "prop3": 10.5E-1
				//},
				
				if(arrayOfArrays) {
					// This is an object in an array
					hash=new Hashtable();
					// arrayOfArrays means arr is the current container; an object inside an array
					// is appended to it, and arr is pushed so that '}' returns to it.
					arr.Add(hash);
					stack.Add(arr);
					arrayOfArrays = false;
				} else {
					hash[name] = new Hashtable();
					stack.Add(hash);
					hash = (Hashtable)hash[name];
					name=string.Empty;
				}
				
				continue;
			}			
			else if(json[i]=='[')
			{
				//starting an array
				if(arrayOfArrays){
					//Store array in array i.e. nested array
					arr.Add(new ArrayList());
					stack.Add (arr);
					arr = (ArrayList)arr[arr.Count-1];
				} else {
					//Store array in object
					arr=new ArrayList();
					stack.Add(hash);
					hash[name]=arr;
					name=string.Empty;
				}
				
				// From here values go into arr until the matching ']'.
				arrayOfArrays = true;
			}
			else if(json[i]==']' || json[i]=='}')
			{
				//end of object/array
				if(incontent || content!=string.Empty)
				{
					//no more content
					if(arrayOfArrays)
					{
						arr.Add(content);
					}
					else{
						hash[name]=content;
						name=string.Empty;
					}
					
					incontent = false;
					content=string.Empty;
				}
				
				//Remove last item from the stack..
				//If there are more items in the stack, set hashtable or arraylist
				
				object temp = stack[stack.Count-1];
				stack.RemoveAt(stack.Count-1);
				
				if(temp is Hashtable)
				{
					hash = (Hashtable)temp;
					arrayOfArrays = false;
				}
				else
				{
					arr = (ArrayList) temp;
					arrayOfArrays=true;
				}
			}
			else if(json[i]==':')
			{
				// The text before ':' becomes the key for the next value.
				name = content;
				incontent = false;
				content = string.Empty;
			}
			else if(json[i]==',')
			{
				if(incontent || content!=string.Empty)
				{
					//no more content
					if(arrayOfArrays)
					{
						arr.Add(content);
					} else {
						hash[name]=content;
						name=string.Empty;
					}
					
					incontent = false;
					content=string.Empty;
				}
				
			} 
			else
			{
				// Unquoted characters such as digits, letters and whitespace are appended to the
				// pending value.
				content+=json[i];
			}	
		}
		
		// Stores the last pending value, because the loop never reaches the final closing
		// character.
		if(incontent || content!=string.Empty)
		{
			//no more content
			if(arrayOfArrays)
			{
				arr.Add(content);
			}
			else{
				hash[name]=content;
				name=string.Empty;
			}
			
			incontent = false;
		}

		return hash;
	}
}

/// <summary>
/// Children are keyed by tag name, and repeated children are held as an XMLNodeList.
/// </summary>
public class XMLNode : Hashtable
{
	public XMLNodeList GetNodeList(string path)
	{
		return (XMLNodeList)GetObject(path); 
	}
	
	public XMLNode GetNode(string path)
	{
		return (XMLNode)GetObject(path);
	}

	public string GetValue(string path)
	{
		return GetObject(path) as string;
	}

	/// <summary>
	/// The path is made of tags separated by '&gt;'; after a list, the next segment is an index.
	/// For example, "root&gt;item&gt;0" returns the first "item" node. Any value that is not a list
	/// ends the walk, with a log if path segments remain.
	/// </summary>
	object GetObject(string path)
	{
		string[] tags = path.Split('>');
		XMLNode node = this;
		XMLNodeList nodelist = null;
		bool isarray = false;
		for (int i=0; i<tags.Length; i++)
		{
			if (isarray)
			{
				// int.Parse throws if the segment after a list is not a number.
				node = (XMLNode)nodelist[int.Parse(tags[i])];
				isarray = false;
			}
			else
			{
				object obj = node[tags[i]];
				if (obj is ArrayList)
				{
					// Lists must be XMLNodeList; any other ArrayList throws InvalidCastException.
					nodelist=(XMLNodeList)obj;
					isarray=true;
				}
				else
				{
					if (i < tags.Length-1)
					{
						string s = string.Empty;
						for (int j=0; j<=i; j++)
						{
							s+= ">"+tags[j];
						}
						Debug.Log("xml path search truncated. Wanted: "+path+" got: "+s);
					}
					return obj;
				}
			}
		}

		if (isarray)
		{
			return nodelist;
		} else {
			return node;
		}
	}
}

public class XMLNodeList : ArrayList
{	
}
