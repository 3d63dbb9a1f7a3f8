/*
 * Builds a read-only description of a picked file from the JSON text returned by the picker.
 * FromJson sets every property, and the Get methods and ToString just read them back.
 */
using System;
using System.Collections.Generic;
using BravoMex.AndroidGoodies.Internal;
using MiniJSON;

namespace BravoMex.AndroidGoodies
{
    public class FilePickerResult
    {
        public string OriginalPath {get; private set;}
        public string DisplayName {get; private set;}
        public int Size {get; private set;}
        public DateTime CreatedAt {get; private set;}

        /// <summary>
        /// Getter methods mirror the properties one to one.
        /// </summary>
        public string GetOriginalPath()
        {
            return OriginalPath;
        }

        public string GetDisplayName()
        {
            return DisplayName;
        }

        public int GetSize()
        {
            return Size;
        }

        public DateTime GetCreatedAt()
        {
            return CreatedAt;
        }

        public static FilePickerResult FromJson(string json)
        {
            var result = new FilePickerResult();
            var resultJson = (Dictionary<string, object>)Json.Deserialize(json);
            result.OriginalPath = JsonUtils.GetStr(resultJson, "originalPath");
            result.DisplayName = JsonUtils.GetStr(resultJson, "displayName");
            // Unlike AudioPickResult, both size and createdAt are required here, and a missing key
            // throws KeyNotFoundException. Size is unboxed as long and then narrowed to int
            // without an overflow check.
            result.Size = (int)(long)resultJson["size"];
            result.CreatedAt = CommonUtils.DateTimeFromMillisSinceEpoch((long)resultJson["createdAt"]);
            return result;
        }

        public override string ToString()
        {
            return string.Format(
                "[FilePickerResult: OriginalPath={0}, DisplayName={1}, Size={2}, CreatedAt={3}]",
                OriginalPath, DisplayName, Size, CreatedAt);
        }
    }
}
