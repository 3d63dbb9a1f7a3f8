/*
 * Declares two interfaces with identical members: read data as an object, set it from a string,
 * and register for saving.
 */
using Newtonsoft.Json;

namespace RalraLia
{
    public interface ISaveDataSource
    {
        object GetData();
        void SetData(string data);
        void RegisterSaveData();
    }

    public interface ISaveData
    {
        object GetData();
        void SetData(string data);
        void RegisterSaveData();
    }
}
