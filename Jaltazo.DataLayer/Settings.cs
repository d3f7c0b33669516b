/*
 * Holds the data folder path and the window size and state, and writes them to an indented JSON
 * file. Save writes to SettingsPath, which has to be set first; with the default empty path the
 * write fails and is returned as an Error.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using Jaltazo.Utils;

namespace Jaltazo.DataLayer
{
    // The Settings record gets persisted as JSON.
    // Too simple a use case to use the main persistence engine.
    public record Settings
    {
        /// <summary>
        /// Kept out of the JSON, so the file's own location is never written into it.
        /// </summary>
        [JsonIgnore]
        public string SettingsPath { get; set; }

        public string DataPath { get; set; }

        public int FormWidth { get; set; }

        public int FormHeight { get; set; }

        public System.Windows.Forms.FormWindowState WindowState { get; set; }

        /// <summary>
        /// Defaults are a 1280 by 900 window in the normal state, with both paths empty.
        /// </summary>
        public Settings()
        {
            SettingsPath = string.Empty;
            DataPath = string.Empty;

            FormWidth = 1280;
            FormHeight = 900;

            WindowState = System.Windows.Forms.FormWindowState.Normal;
        }

        public Outcome<Unit> Save()
        {
            try
            {
                var options = new JsonSerializerOptions
                {
                    WriteIndented = true
                };
                string jsonString = JsonSerializer.Serialize(this, options);
                File.WriteAllText(SettingsPath, jsonString);
                return Unit.Outcome;
            }
            catch (Exception e)
            {
                // Any failure while serializing or writing is returned as an Error carrying the
                // exception message and is not thrown.
                return new Error(e.Message);
            }
        }
    }
}
