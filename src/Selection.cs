/*
 * Searches every part and assembly in the open model for those whose named user attribute, read as
 * text, equals a given value, and then selects the matches in the model. DoWork runs on a
 * BackgroundWorker, reporting progress for each object and stopping on cancellation. It sets the
 * main dialog's selectionFromAPP flag only while the selection is applied.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

namespace CS_Classification_Interoperability
{
    public class Selection
    {
        SelectionData _data;

        public Selection(SelectionData data)
        {
            _data = data;
        }

        public void DoWork(BackgroundWorker bgWorker)
        {
            ModelObjectSelector modObjSel = new ModelObjectSelector();
            ModelObjectEnumerator modObjEnum = _data.model.GetModelObjectSelector().GetAllObjects();
            ModelObject modObj;
            string objString = "";
            int i = 0;
            double d = 0;
            int n = 0;  //iteration
            ArrayList selectThisObjectList = new ArrayList();

            modObjEnum.SelectInstances = false;
            while (modObjEnum.MoveNext())
            {
                //Kollar om ngn klickat på avbryt
                if (bgWorker.CancellationPending)
                {
                    // Cancelling returns before any selection is made, so nothing is selected and
                    // the flag is left untouched.
                    return;
                }

                //Markera objektet
                if (modObjEnum.Current is Part || modObjEnum.Current is Assembly)
                {
                    modObj = (ModelObject)modObjEnum.Current;
                    // The attribute is tried as a string, then an integer, then a double. Integers
                    // and doubles are turned into text with ToString, so a double of 2.5 compares
                    // as "2.5" or "2,5" depending on the current culture.
                    if (!modObj.GetUserProperty(_data.udaName, ref objString))
                    {
                        if (modObj.GetUserProperty(_data.udaName, ref i))
                        {
                            objString = i.ToString();
                        }
                        else if (modObj.GetUserProperty(_data.udaName, ref d))
                        {
                            objString = d.ToString();
                        }
                        else
                        {
                            // An object lacking the attribute compares as an empty string, so it
                            // matches only when the searched value is empty.
                            objString = "";
                            i = 0;
                            d = 0;
                        }
                    }
                    if (objString.Equals(_data.value))
                    {
                        selectThisObjectList.Add(modObj);
                    }
                }

                // n counts every enumerated object, not only parts and assemblies; with 200
                // objects, the one at n = 50 reports 25 percent.
                int percent = (int)Math.Round(100.0 / modObjEnum.GetSize() * n);
                bgWorker.ReportProgress(percent);
                n++;
            }
            bgWorker.ReportProgress(100);

            _data.mainDialog.selectionFromAPP = true;

            modObjSel.Select(selectThisObjectList);
            
            _data.mainDialog.selectionFromAPP = false;
        }
    }
}
