/*
 * Holds payment data as a map from a key to string pairs.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataPayments
{
	public Dictionary<string,Dictionary<string,string>> payments;

	public DataPayments ()	{
		payments = new Dictionary<string, Dictionary<string, string>> ();
	}

}
