/*
 * Wraps named call parameters in a dictionary created on construction.
 */
using System.Collections.Generic;

public class request 
{
	public  Dictionary<string,object>	call_params;
	public request()
	{
		call_params=new Dictionary<string, object>();
	}
}
