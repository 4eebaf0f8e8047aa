/*
 * Runs an endless local HTTP server on the fixed prefix localhost:2424, parsing each request's
 * query string into a dictionary for the callback and answering every request with the same HTML
 * page.
 */
using System.Collections.Generic;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

namespace Garnodor
{
	public class HttpListenerTask
	{
		/// <summary>
		/// http://localhost:2424/test/?a=fdfdsfd&b=1231#/hello
		/// </summary>
		public static async Task ListenAsync(string url, System.Action<Dictionary<string, string>> callback)
		{
			var listener = new HttpListener();
			listener.Prefixes.Add("http://localhost:2424/");
			listener.Start();

			while (true)
			{
				HttpListenerContext context = await listener.GetContextAsync();

				try
				{
					if (callback != null)
					{
						string queryString = context.Request.RawUrl;

						int index = queryString.IndexOf('?');
						if (index < 0)
						{
							// Leaving the try still runs finally, so a request without a query
							// still gets the response.
							continue;
						}

						string param = queryString.Substring(index); // ?a=fdfdsfd&b=1231#/hello

						// Index 0 is the '?', so only a later "#/" cuts off the fragment.
						index = param.IndexOf("#/");
						if (index > 0)
						{
							param = param.Substring(0, index); // ?a=fdfdsfd&b=1231
						}

						string[] splitParams = param.Split('&');
						Dictionary<string, string> keyValues = new();

						foreach (string keyValueText in splitParams)
						{
							string[] keyValue = keyValueText.Split('=');
							// Parts like "c" or "a=b=c" are skipped.
							if (keyValue.Length == 2)
							{
								// Strips the leading '?' from the first key; a repeated key makes
								// Add throw, which is logged and skips the callback.
								keyValues.Add(keyValue[0].Replace("?", string.Empty), keyValue[1]);
							}
						}

						callback(keyValues);
					}
				}
				catch (System.Exception e)
				{
					Debug.Log(e.ToString());
				}
				finally
				{
					// 응답 보내기
					string responseString = "<html><body><h1>Hello World!</h1></body></html>";
					byte[] buffer = System.Text.Encoding.UTF8.GetBytes(responseString);

					context.Response.ContentLength64 = buffer.Length;
					await context.Response.OutputStream.WriteAsync(buffer, 0, buffer.Length);

					// 연결 종료
					context.Response.OutputStream.Close();
				}
			}
		}
	}
}
