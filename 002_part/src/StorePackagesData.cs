/*
 * Holds one store package's ID, title and price as plain strings.
 */
using System.Security;
using System.Security.Cryptography;

public class StorePackagesData
{
    public string ID;
    public string Title;
    public string price;

	public StorePackagesData()
	{
	}
}
