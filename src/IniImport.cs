/*
 * Loads device parameters from an INI file picked in an open-file dialog and passes each value to
 * DirectAccess.SetImportValue. RunIniImport checks the header line and fills the shared static
 * dictionary with key/value pairs. It then runs ImportParameters for the general set. Only when
 * the file's serial number equals the value read from parameter 102 instance 1 does it also run
 * ImportOnlyIfSnIsEqualParameters. Both sets go through Import, which looks up one INI key, scales
 * a number or maps a text option, and logs any key that is absent or not accepted.
 */
using DalveTra.Core.Diagnostics;
using DalveTra.CoSoG2.ComControls;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;

namespace DalveTra.CoSoG2.LDD130x
{
    class IniImport
    {
        /// <summary>
        /// Shared by RunIniImport and every Import call: the reading loop fills it, then the import
        /// methods only read it, so Import sees data only after a file has passed the header check.
        /// </summary>
        private static Dictionary<string, string> iniDic = new Dictionary<string, string>();

        /// <summary>
        /// Any exception from opening, reading or importing is caught at the end and reported;
        /// SetImportValue calls made before the exception are not undone here.
        /// </summary>
        internal static void RunIniImport(OpenFileDialog dialog)
        {
            try
            {
                // read *.ini
                using (StreamReader sr = new StreamReader(dialog.FileName, System.Text.Encoding.Latin1))
                {
                    // The first line must be exactly "[SRV_PAR]", case-sensitive and with no
                    // trailing spaces; an empty file yields null here and is rejected the same
                    // way.
                    if (sr.ReadLine() != "[SRV_PAR]")
                    {
                        MessageBox.Show("No valid INI-File", Application.Current.MainWindow.Title);
                        // Returning before the Clear below leaves the dictionary from an earlier
                        // import in place; it is not read again until a file passes this check.
                        return;
                    }

                    // Keys of an earlier import must not be written again.
                    iniDic.Clear();
                    var line = string.Empty;
                    while ((line = sr.ReadLine()) != null)
                    {
                        // The key is the text before the first "=" and the value the text after
                        // the last one. "KP=1.5" gives KP → "1.5", "A=B=C" gives A → "C", and a
                        // line with no "=", such as "[BIG_PAR]", maps to itself. A repeated key
                        // keeps its last value, and nothing is trimmed.
                        iniDic[line.Split("=").First()] = line.Split("=").Last();
                    }
                }

                // A section header line lands in the dictionary as its own key (see the split
                // above), so it is removed before the lookups.
                iniDic.Remove("[BIG_PAR]");

                // Runs before the serial check, so the general parameters are imported even when
                // the serial number differs or is missing.
                ImportParameters();

                if (iniDic.TryGetValue("label_PAR_VER_HW_SERNR", out var sn))
                {
                    // The second set runs only when the key exists, its value parses as a plain
                    // integer, and it equals the device value; a null device value makes the
                    // comparison false. Example: "12345" in the file and 12345 from parameter 102
                    // instance 1 leads to ImportOnlyIfSnIsEqualParameters.
                    if (int.TryParse(sn, NumberStyles.Integer, CultureInfo.InvariantCulture.NumberFormat, out int serNumber)
                        && (int?)DirectAccess.GetValue(102, 1) == serNumber)
                    {
                        ImportOnlyIfSnIsEqualParameters();
                    }
                }
            }
            catch (Exception ex)
            {
                // The user sees only the message, while the full exception text with stack trace
                // goes to the trace log.
                MessageBox.Show($"ini File Import Error: {ex.Message}", Application.Current.MainWindow.Title);
                TraceLog.Error("Exception ini Import: " + ex.ToString());
            }
        }

        /// <summary>
        /// Each call gives an INI key, the parameter ID and instance to write, a scale factor (0.0
        /// means the text is passed unchanged) and optional text options. Keys missing from the
        /// file are only logged, so this order is the order of writes, not a rule for the file.
        /// </summary>
        private static void ImportParameters()
        {
            // LDD
            Import("label_PAR_LDD_ENABLE_SOURCE", 2100, 1, 0.0, new[] { "OFF", "Static OFF", "Volatile", "GPIO" }, new[] { "ON", "Static ON" });
            // This key and the one above both write parameter 2100 instance 1; if the file holds
            // both, this call runs second.
            Import("label_PAR_LDD_OUTPUT_EN", 2100, 1, 0.0);
            Import("label_PAR_LDD_NOM_CURRENT_SOURCE", 2101, 1, 0.0, new[] { "Set Current", "Set Current", "Volatile" }, new[] { "Analog Voltage Input", "Analog Input" },
                    new[] { "Light Power Control", "LPC", "LPC**" }, new[] { "Lookup Table", "LUT" }, new[] { "Signal Generator", "Signal Gen." });
            Import("label_PAR_LDD_NOM_CURRENT_FLASH_VAL", 2102, 1, 0.0);
            // Same pairing for 2102: the flash-value key is written first, then this key if
            // present.
            Import("label_PAR_LDD_NOM_CURRENT", 2102, 1, 0.0);
            Import("label_PAR_LDD_PID_KP", 2110, 1, 0.0);
            Import("label_PAR_LDD_PID_TI", 2111, 1, 0.0);
            Import("label_PAR_LDD_PID_TD", 2112, 1, 0.0);
            Import("label_PAR_LDD_NOM_SLOPE_LIMIT", 2113, 1, 0.0);
            Import("label_PAR_LDD_CURRENT_ERROR_THRESH", 2120, 1, 0.0);
            Import("label_PAR_LDD_VOLTAGE_ERROR_THRESH", 2121, 1, 0.0);
            Import("label_PAR_LDD_CURRENT_LIMIT_MAX", 2122, 1, 0.0);
            Import("label_PAR_LDD_CURRENT_LIMIT_MIN", 2123, 1, 0.0);

            // IV
            Import("label_PAR_IVCURVE_FEEDFORWARD_GAIN", 10003, 1, 0.0);
            Import("label_PAR_IVCURVE_PID_OPTION", 10011, 1, 0.0);
            Import("label_PAR_IVCURVE_ENABLE", 10002, 1, 0.0);
            Import("label_PAR_IVCURVE_PID_KP", 10100, 1, 0.0);
            Import("label_PAR_IVCURVE_PID_TI", 10101, 1, 0.0);
            Import("label_PAR_IVCURVE_PID_TD", 10102, 1, 0.0);
            Import("label_PAR_IVCURVE_SLOPE_LIMIT", 10103, 1, 0.0);
            Import("label_PAR_IVCURVE_PID_FREEZE", 10201, 1, 0.0);

            // COM
            Import("label_PAR_UART_BAUDRATE1", 2050, 1, 0.0);
            Import("label_RS485_CH1_BaudRate", 2050, 2, 0.0);
            Import("label_PAR_UART_BAUDRATE3", 2050, 3, 0.0);
            Import("label_PAR_RS485_1_ADDRESS", 2051, 1, 0.0);
            Import("label_PAR_RS485_1_RPL_DELAY", 2052, 2, 0.0);
            Import("label_PAR_UART_DELAY3", 2052, 3, 0.0);
            Import("label_PAR_CONECT_WATCH_DOG", 2060, 1, 0.0);
            // Two spellings of the watchdog key both target 2060 instance 1, so either form
            // imports; with both present, this one runs last.
            Import("label_PAR_CONNECT_WATCH_DOG", 2060, 1, 0.0);
            Import("label_PAR_CANOPEN_NODEID", 2070, 1, 0.0);
            Import("label_PAR_CANOPEN_BITRATE", 2071, 1, 0.0);
            Import("label_PAR_CANOPEN_CAN1EN", 2072, 1, 0.0);

            // LPC
            Import("label_PAR_LPC_NOM_POWER_SOURCE", 3000, 1, 0.0, new[] { "Set Power", "Set Power", "Volatile" }, new[] { "Analog Voltage Input", "Analog" });
            Import("label_PAR_LPC_NOM_POWER_FLASH_VAL", 3001, 1, 0.0);
            Import("label_PAR_LPC_NOM_POWER", 3001, 1, 0.0);
            // Scaled by 0.01: a file value "250" is sent as "2.5".
            Import("label_PAR_LPC_PID_KP", 3010, 1, 0.01);
            Import("label_PAR_LPC_PID_TI", 3011, 1, 0.0);
            Import("label_PAR_LPC_PID_TD", 3012, 1, 0.0);
            Import("label_PAR_LPC_NOM_SLOPE_LIMIT", 3013, 1, 0.0);
            Import("label_PAR_LPC_POWER_LIMIT_MAX", 3021, 1, 0.0);
            Import("label_PAR_LPC_POWER_LIMIT_MIN", 3022, 1, 0.0);

            // LUT
            Import("label_PAR_LUT_LOOP", 3201, 1, 0.0);
            // Scaled by 2.285714e-05: a file value "100000" is sent as "2.285714".
            Import("label_PAR_LUT_INTERVAL_CYCLES", 3202, 1, 2.285714e-05);

            // SIGGEN
            Import("label_PAR_SIGGEN_FUNCTION", 3300, 1, 0.0);
            Import("label_PAR_SIGGEN_CURRENT_HIGH", 3301, 1, 0.0);
            Import("label_PAR_SIGGEN_CURRENT_LOW", 3302, 1, 0.0);
            Import("label_PAR_SIGGEN_CUSTOM_RISE_CYCLES", 3303, 1, 2.285714e-05);
            Import("label_PAR_SIGGEN_CUSTOM_FALL_CYCLES", 3304, 1, 2.285714e-05);
            Import("label_PAR_SIGGEN_CUSTOM_HIGH_CYCLES", 3305, 1, 2.285714e-05);
            Import("label_PAR_SIGGEN_CUSTOM_LOW_CYCLES", 3306, 1, 2.285714e-05);
            // This factor is four times the one used for the custom cycle keys above.
            Import("label_PAR_SIGGEN_PRESET_SIGNAL_CYCLES", 3307, 1, 9.142856e-05);

            // Misc
            Import("label_PAR_FAN_SPEED_FPWM", 6230, 1, 0.0, new[] { "25 kHz", "25kHz" }, new[] { "1 kHz", "1kHz" });
            Import("label_PAR_DAC_OUT_SOURCE", 7000, 1, 0.0);
            Import("label_PAR_DAC_OUTPUT_VALUE", 7001, 1, 0.0);
            Import("label_PAR_DAC_OUTPUT_GAIN", 7002, 1, 0.0);
            Import("label_PAR_ANALOG_CURRENT_FACTOR", 7012, 1, 0.0);
            Import("label_PAR_ANALOG_POWER_FACTOR", 7013, 1, 0.0);
            Import("label_PAR_LDD_T_CORR_SOURCE", 6110, 1, 0.0, new[] { "Disabled", "Disabled" }, new[] { "External 1", "Ext Temp 1" }, new[] { "External 2", "Ext Temp 2" });
            Import("label_PAR_LDD_T_CORR_OFFSET", 6112, 1, 0.0);
            Import("label_PAR_LDD_T_CORR_GAIN", 6111, 1, 0.0);
            Import("label_PAR_AUTORESET_TIME", 6310, 1, 0.0);
            Import("label_PAR_LDD_OUTPUT_RESET_OFF", 2140, 1, 0.0);
            Import("label_PAR_PHOTODIODE_LP_SYSTEMSCALE", 7010, 1, 0.0);

            // TBODY
            for (byte instance = 1; instance <= 2; instance++)
            {
                // The loop number is appended to the key: instance 1 looks up
                // "label_PAR_EXTT_TEMP_UNDER1" and writes 5010 instance 1, and instance 2 looks up
                // "...UNDER2" and writes 5010 instance 2.
                Import($"label_PAR_EXTT_TEMP_UNDER{instance}", 5010, instance, 0.0);
                Import($"label_PAR_EXTT_TEMP_OVER{instance}", 5011, instance, 0.0);
                Import($"label_PAR_EXTT_ADC_OBSERVE{instance}", 5030, instance, 0.0);
                Import($"label_PAR_EXTT_TEMP_OBSERVE{instance}", 5031, instance, 0.0);
                Import($"label_PAR_EXTT_TADJ_A0{instance}", 5001, instance, 0.0);
                Import($"label_PAR_EXTT_TADJ_A1{instance}", 5002, instance, 0.0);
                Import($"label_PAR_EXTT_NTC_T1{instance}", 5020, instance, 0.0);
                Import($"label_PAR_EXTT_NTC_R1{instance}", 5021, instance, 0.0);
                Import($"label_PAR_EXTT_NTC_T2{instance}", 5022, instance, 0.0);
                Import($"label_PAR_EXTT_NTC_R2{instance}", 5023, instance, 0.0);
                Import($"label_PAR_EXTT_NTC_T3{instance}", 5024, instance, 0.0);
                Import($"label_PAR_EXTT_NTC_R3{instance}", 5025, instance, 0.0);

                // PBC
                Import($"label_PAR_PUMP_TEMP_SRC{instance}", 6120, instance, 0.0);
                Import($"label_PAR_PUMP_ON_THRESHOLD{instance}", 6121, instance, 0.0);
                Import($"label_PAR_PUMP_OFF_THRESHOLD{instance}", 6122, instance, 0.0);
                Import($"label_PAR_FAN_ENABLE{instance}", 6200, instance, 0.0);
                Import($"label_PAR_FAN_TEMP_ACT_SRC{instance}", 6210, instance, 0.0);
                Import($"label_PAR_FAN_TEMP_TARGET{instance}", 6211, instance, 0.0);
                Import($"label_PAR_FAN_TEMPR_KP{instance}", 6212, instance, 0.0);
                Import($"label_PAR_FAN_TEMPR_TI{instance}", 6213, instance, 0.0);
                Import($"label_PAR_FAN_TEMPR_TD{instance}", 6214, instance, 0.0);
                Import($"label_PAR_FAN_SPEED_MIN{instance}", 6220, instance, 0.0);
                Import($"label_PAR_FAN_SPEED_MAX{instance}", 6221, instance, 0.0);
                Import($"label_PAR_FAN_SPEED_KP{instance}", 6222, instance, 0.0);
                Import($"label_PAR_FAN_SPEED_TI{instance}", 6223, instance, 0.0);
                Import($"label_PAR_FAN_SPEED_TD{instance}", 6224, instance, 0.0);
                Import($"label_PAR_FAN_SPEED_BYPASS{instance}", 6225, instance, 0.0);
                Import($"label_PAR_FAN_ERROR_DISABLE{instance}", 6226, instance, 0.0);
                Import($"label_PAR_FAN_SPEED_START{instance}", 6227, instance, 0.0);
                Import($"label_PAR_FAN_SPEED_STOP{instance}", 6228, instance, 0.0);
            }

            // PBC
            for (byte instance = 1; instance <= 10; instance++)
            {
                // For each of the ten GPIO instances, file text "Dev Adr +1" or "Dev Addr +1" is
                // written as "Dev Addr +1"; text found in no list is logged and nothing is
                // written.
                Import($"label_PAR_PBC_GPIO_FUNC{instance}", 6100, instance, 0.0,
                        new[] { "No Function", "No Function" },
                        new[] { "Signal Control", "Signal Control" },
                        new[] { "LDD OK", "LDD OK" },
                        new[] { "HW Enable (edge)", "HW Enable (edge)" },
                        new[] { "HW Enable", "HW Enable" },
                        new[] { "Fan PWM", "Fan PWM" },
                        new[] { "Fan Tacho", "Fan Tacho" },
                        new[] { "Toggle HW Enable", "Toggle HW Enable" },
                        new[] { "LDD Run", "LDD Run" },
                        new[] { "Pump", "Pump" },
                        new[] { "Dev Addr +1", "Dev Adr +1", "Dev Addr +1" },
                        new[] { "Dev Addr +2", "Dev Adr +2", "Dev Addr +2" },
                        new[] { "Dev Addr +4", "Dev Adr +4", "Dev Addr +4" },
                        new[] { "Fan Stop", "Fan Stop" },
                        new[] { "Fix 0", "Fix 0" },
                        new[] { "Pulse Input", "Pulse Input" });
                Import($"label_PAR_PBC_GPIO_LOGIC{instance}", 6101, instance, 0.0);
                Import($"label_PAR_PBC_GPIO_HWCONF{instance}", 6102, instance, 0.0);
                Import($"label_PAR_GPIO_CHANNEL{instance}", 6103, instance, 0.0);
            }
        }

        /// <summary>
        /// Called only from RunIniImport after the serial numbers matched; otherwise these keys are
        /// never read.
        /// </summary>
        private static void ImportOnlyIfSnIsEqualParameters()
        {
            // IV
            Import("label_PAR_IVCURVE_MODEL", 10006, 1, 0.0);
            Import("label_PAR_IVCURVE_RANGE_LOWER", 10300, 1, 0.0);
            Import("label_PAR_IVCURVE_RANGE_UPPER", 10301, 1, 0.0);
            Import("label_PAR_IVCURVE_OUTPUT_RESISTANCE", 10005, 1, 0.0);
            Import("label_PAR_IVCURVE_VOLTAGE_OFFSET", 10004, 1, 0.0);
            Import("label_PAR_IVCURVE_SATURATION_CURRENT", 10007, 1, 0.0);
            Import("label_PAR_IVCURVE_THERMAL_VOLTAGE", 10008, 1, 0.0);
            Import("label_PAR_IVCURVE_SERIES_RESISTANCE", 10012, 1, 0.0);

            // LDD
            Import("label_PAR_LDD_CURRENT_CAL_A0", 8000, 1, 0.0);
            Import("label_PAR_LDD_CURRENT_CAL_A1", 8001, 1, 0.0);

            Import("label_PAR_LDD_VOLTAGE_CAL_A0", 8002, 1, 0.0);
            Import("label_PAR_LDD_VOLTAGE_CAL_A1", 8003, 1, 0.0);

            Import("label_PAR_DAC_ADJ_A0", 9000, 1, 0.0);
            Import("label_PAR_DAC_ADJ_A1", 9001, 1, 0.0);

            // Misc
            Import("label_PAR_PHOTODIODE_RS", 7011, 1, 0.0);

            // TBODY
            for (byte instance = 1; instance <= 2; instance++)
            {
                Import($"label_PAR_EXTT_ADCADJ_A0{instance}", 5100, instance, 0.0);
                Import($"label_PAR_EXTT_ADCADJ_A1{instance}", 5101, instance, 0.0);
            }
        }

        /// <summary>
        /// Each inner array of options holds the value to write at index 0, followed by the INI
        /// spellings that select it. When options are given, the scale factor is not used. Nothing
        /// is returned, and failures go only to the trace log.
        /// </summary>
        private static void Import(string iniKey, ushort meParID, byte meParInst, double multiplicationFactor, params string[][] options)
        {
            if (iniDic.TryGetValue(iniKey, out var iniValue))
            {
                var success = false;
                if (options.Length == 0)
                {
                    // A factor of 0.0 skips scaling, and the raw file text is sent.
                    if (multiplicationFactor != 0.0)
                    {
                        try
                        {
                            // A value that is not a number, such as "ON", is left as read because
                            // the exception is swallowed, and it goes to SetImportValue unchanged.
                            iniValue = (double.Parse(iniValue, CultureInfo.InvariantCulture) * multiplicationFactor).ToString(CultureInfo.InvariantCulture);
                        }
                        catch { }
                    }
                    // success comes only from SetImportValue's return value.
                    success = DirectAccess.SetImportValue(meParID, meParInst, iniValue);
                }
                else
                {
                    foreach (var refOptions in options)
                    {
                        // Starts at 1 because index 0 is the value written, not an accepted
                        // spelling; matching is exact and case-sensitive.
                        for (var i = 1; i < refOptions.Length; i++)
                        {
                            if (refOptions[i] == iniValue)
                            {
                                // The loops do not stop at a match, so a text listed in several
                                // arrays is written once per match, and success reflects the last
                                // of those writes. Example: "Static OFF" matches the first
                                // ENABLE_SOURCE array and writes "OFF".
                                success = DirectAccess.SetImportValue(meParID, meParInst, refOptions[0]);
                            }
                        }
                    }
                }

                // Reached both for an unmatched option and when SetImportValue returns false, so
                // the "option not found" log covers both cases.
                if (!success)
                {
                    TraceLog.Info("Import Key: {0}, option not found: {1}", iniKey, iniValue);
                }
            }
            else
            {
                // A missing key means this method writes nothing for that parameter; it is only
                // logged.
                TraceLog.Info("Import Key not found in ini File: {0}", iniKey);
            }
        }
    }
}
