namespace Dradetor.API;

using PRC = Dradetor.Customer;

/// <summary>Customer wrapper</summary>
public class Customer : IEquatable<Customer>
{
	private readonly Dradetor.Customer Q;

	/// <summary>Creates a customer</summary>
	/// <param name="name">Must be unique</param>
	public Customer (string name) : this (Construct (name))
	{ }

	/// <summary>Finds the customer</summary>
	/// <param name="name">Ignores case</param>
	/// <returns>May be null if not found</returns>
	public static Customer? Find (string name) => Wrap (PRC.Get (name));

	/// <summary>Adds a new customer</summary>
	/// <param name="customer"></param>
	/// <returns></returns>
	/// <exception cref="APIException"></exception>
	public static Customer Add (Customer customer)
	{
		// Customer names must be unique, compared without regard to case; the stored instance is
		// looked up and returned after adding.
		if (PRC.Get (customer.Name) is not null)
			throw new APIException ((Str)EStr.DuplicateCustomer );
		if (! PRC.Add (customer.Q))
			throw new APIException ((Str)EStr.CantCreateCustomer );
		// Find is expected to succeed after a successful Add.
		return Find (customer.Name)!;
	}

	/// <summary>Save all changes to customers from <see cref="All"/></summary>
	/// <exception cref="APIException"></exception>
	public static void SaveAll ()
	{
		try
		{
			PRC.SaveAll ();
		}
		catch
		{
			throw new APIException ((Str)EStr.CantSaveCustomers );
		}
	}

	/// <summary>Remove the customer</summary>
	/// <param name="customer"></param>
	/// <exception cref="APIException"></exception>
	public static void Delete (Customer customer)
	{
		// A customer that is still in use cannot be removed; any failure while removing becomes
		// CantRemoveCustomer.
		var cust = PRC.Get (customer.Name) ??
							throw new APIException ((Str)EStr.CustomerNotFound );
		if (cust.IsInUse ())
			throw new APIException ((Str)EStr.CantDeleteCustomer );
		try
		{
			PRC.Remove (cust);
		}
		catch
		{
			throw new APIException ((Str)EStr.CantRemoveCustomer );
		}
	}

	/// <summary>Equality implementation</summary>
	public bool Equals (Customer? other) => other is not null &&
											 other.Name.EqualsIC (Name);

	/// <summary>Base implementation</summary>
	/// <returns>Hash code value.</returns>
	public override int GetHashCode () => Name.GetHashCode ();

	/// <summary>Base implementation</summary>
	public override bool Equals (object? obj) => Equals (obj as Customer);

	/// <summary>Comma separated representation</summary>
	public override string ToString () =>
		$"{Name},{Phone},{Email},{Address},{WebPage}";

	/// <summary>Unique customer ID</summary>
	public string ID => Q.UID.ToS ();
	/// <summary>Customer name</summary>
	public string Name => Q.Name;
	/// <summary>
	/// These pass straight through to the wrapped customer; ToString does not escape commas inside
	/// the values.
	/// </summary>
	public string Email { get => Q.Email; set => Q.Email = value; }
	public string Phone { get => Q.Phone; set => Q.Phone = value; }
	public string Address { get => Q.Address; set => Q.Address = value; }
	public string WebPage { get => Q.WebPage; set => Q.WebPage = value; }
	/// <summary>
	/// Picture data is passed through as is.
	/// </summary>
	public byte []? Picture { get => Q.Picture; set => Q.Picture = value; }

	/// <summary>Get all Customers.</summary>
	public static IEnumerable<Customer> All => PRC.All.Select (Wrap).NonNull ();

	private Customer (Dradetor.Customer customer) => Q = customer;

	static Dradetor.Customer Construct (string name) => new () { Name = name };

	static Customer? Wrap (Dradetor.Customer? customer) => customer is null ? null :
												 new Customer (customer);
}
