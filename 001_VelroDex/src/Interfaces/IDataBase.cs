/*
 * Contract for obtaining a LocalDB instance.
 */
using VelroDex.StandarDB;

namespace VelroDex.Interfaces;

public interface IDataBase
{
    LocalDB GetDataBase();
}
