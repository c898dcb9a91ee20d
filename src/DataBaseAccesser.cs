/*
 * Talks to a server by HTTP POST: request sends form-encoded ASCII data to SERVER plus a path and
 * blocks until it returns the UTF-8 reply. http2dataSync posts an SQL string with PASS and splits
 * the reply into records on "<BR>"; splitRecord splits a record into fields on commas. isFollowing
 * checks for a reply of exactly "true".
 */
using UnityEngine;
using System;
using System.Net;
using System.IO;

public class DataBaseAccesser : MonoBehaviour {
	public static string PASS = "YOUR_DATABASE_PASSWORD";
	public static string SERVER = "http://ranking.example/";
	public static string FILE = "ranking/database/database.php";
	public static string TWITTER = "twitter/isFollowing.php";
	
	/// <summary>
	/// Builds a random string of digits and upper- and lowercase letters: the two shifts skip the
	/// gaps between them, so a draw of 10 gives 58, shifted to 65 'A', and a draw of 36 gives 84,
	/// then 91, then 97 'a'.
	/// </summary>
	public static string getUniqueString(int length)
	{
		string ret = string.Empty;
		for (int i = 0; i < length; ++i)
		{
			// 48(0の文字コード)～109までの乱数を取得
			int s = UnityEngine.Random.Range(0, 62) + 48;
			// 数値から記号(「:」以降)の間に乱数がヒットした場合、名前クラスのコード分加算(「A」以降)
			if (s > 57) s += 7;
			// 大文字から小文字の間に乱数がヒットした場合、名前クラスのコード分加算(「a」以降)
			if (s > 90) s += 6;
			// int型→char型に変換
			string chars = System.Convert.ToChar(s).ToString();
			ret += chars;
		}
		return ret;
	}
	
	
	public static bool isFollowing(string twitterID){
		return request (TWITTER, Uri.EscapeUriString("name="+twitterID)).Equals("true");
	}

	public static string[] http2dataSync(string sql){
		string param = "p="+PASS+"&s="+Uri.EscapeDataString(sql);
		string result=request(FILE,param);
		// A reply starting with "<ERROR>" yields null and an empty reply an empty array, so
		// callers can tell a failure from no rows.
		if(result.StartsWith("<ERROR>"))return null;
		if (result.Equals (string.Empty)) {
			return new string[0];		
		}
		string[] token = {"<BR>"};
		return result.Split (token, StringSplitOptions.None);
	}
	
	public static string[] splitRecord(string record){
		string[] token = {","};
		return record.Split (token, StringSplitOptions.None);
	}

    public static string request(string filename, string postData)
    {
			byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(postData);

			System.Net.WebRequest req = System.Net.WebRequest.Create(SERVER + filename);
			req.Method = "POST";
			req.ContentType = "application/x-www-form-urlencoded";
			req.ContentLength = byteArray.Length;

			Stream reqStream = req.GetRequestStream();
			reqStream.Write(byteArray, 0, byteArray.Length);
			reqStream.Close();

			WebResponse res = req.GetResponse();
			Stream stream = res.GetResponseStream();
			StreamReader sr = new StreamReader(stream, System.Text.Encoding.GetEncoding("utf-8"));

			string rBuffer = sr.ReadToEnd();
			print (rBuffer);
			sr.Close();
			return rBuffer;
    }
}
