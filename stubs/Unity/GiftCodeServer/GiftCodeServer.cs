// Stand-in for the game's gift-code server (not rebuilt): it answers at once from a data file of codes and
// their rewards, GiftCodes.json beside it (copied to the output folder) ({"codes": [{"code", "diamond", "zeni", "fighter"}]}). A code is
// matched without regard to case or surrounding spaces; an unknown code gets no reward (null). Which codes a
// player has already used is the game's own record, not the server's.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

public static class GiftCodeServer
{
    public class Reward
    {
        public string code;
        public int diamond;
        public int zeni;
        public string fighter;
    }

    class Data
    {
        public List<Reward> codes = new List<Reward>();
    }

    public static Reward Redeem(string code)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "GiftCodeServer", "GiftCodes.json");
        Data data = JsonConvert.DeserializeObject<Data>(File.ReadAllText(file));
        string wanted = code.Trim();
        return data.codes.Find(x => string.Equals(x.code, wanted, StringComparison.OrdinalIgnoreCase));
    }
}
