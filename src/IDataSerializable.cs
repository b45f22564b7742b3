/*
 * Objects write themselves to a DataSerializer; the factory maps instances to int type ids and
 * back.
 */
using System.Collections.Generic;

public interface IDataSerializable
{
	void Serialize (DataSerializer dataSerializer);
}

public interface IDataSerializableFactory
{
	int GetSerializableType (IDataSerializable data);
	IDataSerializable GetInstance (int type);
	Dictionary<int, string> GetTypes ();
}
