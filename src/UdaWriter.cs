/*
 * Writes user attribute values to every part and assembly yielded by the model object enumerator
 * held in the dialog data, on a BackgroundWorker that reports progress and can be cancelled. For
 * each object, DoWriting walks the dialog data's udaName, targetType and value lists as parallel
 * lists by index. It converts each value to the attribute's target type before setting it.
 * ConvertDateToTeklaDate turns a date string into whole seconds since the start of 1970 for date
 * attributes.
 */
using System;
using System.ComponentModel;
using cs_net_lib;
using Tekla.Structures.Model;

namespace CS_Classification_Interoperability
{
    public class UdaWriter
    {
        private DialogData _dialogData;
        private CSLocalization _csLocalization;
        private MainDialog _mainDialog;

        public UdaWriter(DialogData dialogData, CSLocalization csLocalization, MainDialog mainDialog)
        {
            _dialogData = dialogData;
            _csLocalization = csLocalization;
            _mainDialog = mainDialog;
        }

        public void DoWriting(BackgroundWorker bgWorker)
        {
            int n = 0;
            bgWorker.ReportProgress(0);
            _dialogData.modelObjects.SelectInstances = false;
            while (_dialogData.modelObjects.MoveNext())
            {
                // An exception for one object is swallowed so the remaining objects are still
                // written; the progress report and counter for that object are then skipped.
                try
                {
                    //Kollar om ngn klickat på avbryt
                    if (bgWorker.CancellationPending)
                    {
                        break;
                    }

                    //Markera objektet
                    if (_dialogData.modelObjects.Current is Part || _dialogData.modelObjects.Current is Assembly)
                    {
                        ModelObject mo = _dialogData.modelObjects.Current;

                        if (mo != null)
                        {
                            mo.Select();

                            // The lists are read by index up to udaName.Count, so targetType and
                            // value must hold at least as many entries.
                            for (int i = 0; i < _dialogData.udaName.Count; i++)
                            {
                                switch (_dialogData.targetType[i])
                                {
                                    case ParserInp.TargetTypes.STRING:
                                        mo.SetUserProperty(_dialogData.udaName[i], _dialogData.value[i]);
                                        break;
                                    case ParserInp.TargetTypes.INTEGER:
                                    case ParserInp.TargetTypes.OPTION:
                                        int intValue;
                                        // A value that does not parse as an integer, such as
                                        // "12.5", is skipped and that attribute is not written.
                                        if (int.TryParse(_dialogData.value[i], out intValue))
                                        {
                                            mo.SetUserProperty(_dialogData.udaName[i], intValue);
                                        }
                                        break;
                                    case ParserInp.TargetTypes.FLOAT:
                                        double doubleValue;
                                        if (double.TryParse(_dialogData.value[i], out doubleValue))
                                        {
                                            mo.SetUserProperty(_dialogData.udaName[i], doubleValue);
                                        }
                                        break;
                                    case ParserInp.TargetTypes.DATE:
                                        // A date that cannot be parsed is skipped as the other
                                        // types are, so the object's remaining attributes are
                                        // still written.
                                        DateTime dateValue;
                                        if (DateTime.TryParse(_dialogData.value[i].Replace(',', '.'), out dateValue))
                                        {
                                            // The value is parsed again inside
                                            // ConvertDateToTeklaDate; the TryParse above, on the
                                            // same comma-replaced text, keeps that call from
                                            // throwing.
                                            intValue = ConvertDateToTeklaDate(_dialogData.value[i]);
                                            mo.SetUserProperty(_dialogData.udaName[i], intValue);
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }

                    //Progress in the bar
                    int percent = (int)Math.Round(100.0 / _dialogData.modelObjects.GetSize() * n);
                    // Progress is n over the enumerator's size; with 400 objects, the one at n =
                    // 100 reports 25 percent.
                    bgWorker.ReportProgress(percent);
                    n++;
                }
                catch (Exception)
                {
                }
            }
            // Also reached after cancellation, so the bar ends at 100 either way.
            bgWorker.ReportProgress(100);
        }

        public static int ConvertDateToTeklaDate(string dayString)
        {
            int year = 1970;
            int month = 1;
            int day = 1;
            DateTime teklaDate = new DateTime(year, month, day);
            // Commas are read as dots before parsing, as in DoWriting. A date one day after the
            // start of 1970 at midnight yields 86400, and earlier dates give negative values.
            // DateTime.Parse throws FormatException on text it cannot read.
            TimeSpan duration = DateTime.Parse(dayString.Replace(',', '.')) - teklaDate;
            return (int)duration.TotalSeconds;
        }
    }
}
