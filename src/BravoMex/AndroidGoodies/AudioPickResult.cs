/*
 * Turns the JSON text sent back after an audio pick into a read-only record of path, display name,
 * size, MIME type and creation time. FromJson is the only code that sets the properties, since
 * their setters are private; the Get methods and ToString only read them.
 */
using System;
using System.Collections.Generic;
using BravoMex.AndroidGoodies.Internal;
using MiniJSON;

namespace BravoMex.AndroidGoodies
{
    /// 
    ///     This class provides a static method for users to obtain AudioPickResults after
    ///     selecting an audio using the system audio picker
    /// 
    public class AudioPickResult
    {
        public string OriginalPath
        {
            get;
            private set;
        }

        public string DisplayName
        {
            get;
            private set;
        }
        
        public int Size
        {
            get;
            private set;
        }
        
        public string MimeType
        {
            get;
            private set;
        }
         
        public DateTime CreatedAt
        {
            get;
            private set;
        }

        /// <summary>
        /// Method forms of the properties, returning the values FromJson stored.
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

        public string GetMimeType()
        {
            return MimeType;
        }

        public DateTime GetCreatedAt()
        {
            return CreatedAt;
        }

        public static AudioPickResult FromJson(string json)
        {
            var audioPickResult = new AudioPickResult();
            // The text must be a JSON object; any other top-level value makes this cast throw
            // InvalidCastException.
            var resultJson = (Dictionary<string, object>) Json.Deserialize(json);
            audioPickResult.OriginalPath = JsonUtils.GetStr(resultJson, "originalPath");
            audioPickResult.DisplayName = JsonUtils.GetStr(resultJson, "displayName");
            audioPickResult.MimeType = JsonUtils.GetStr(resultJson, "mimeType");
            
            var createdAt = "createdAt";
            // createdAt is optional: when the key is absent, CreatedAt keeps default(DateTime),
            // which is DateTime.MinValue.
            if (resultJson.ContainsKey(createdAt))
                audioPickResult.CreatedAt = CommonUtils.DateTimeFromMillisSinceEpoch((long) resultJson[createdAt]);
            // size is required, so a missing key throws KeyNotFoundException; the value must be
            // boxed as a long and is narrowed to int unchecked, so 3000000000 would come out
            // negative.
            audioPickResult.Size = (int) (long) resultJson["size"];
            return audioPickResult;
        }

        public override string ToString()
        {
            return string.Format(
                "[AudioPickResult: OriginalPath={0}, DisplayName={1}, Size={2}, MimeType={3}, CreatedAt={4}]", 
                OriginalPath, DisplayName, Size, MimeType, CreatedAt);
        }
    }
}
