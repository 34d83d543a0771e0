/*
 * Keeps a ring of the last 30 distinct step numbers: setting uiStepNr to a value different from
 * the previous one stores it at the next slot of Steps, and StepNr gives that slot.
 */
using System;

namespace MyTools
{
    class LogSteps
    {

        #region variables
        public UInt32 uiStepNr
        {
            get { return _uiStepNr; }
            set {
                _uiStepNr = value;
                if (_uiStepNr != _uiLastStepNr)
                    Update();
            }
        }

        public UInt32 StepNr
        {
            get { return _StepsNr; }
        }

        private UInt32 _uiLastStepNr = 0;
        private UInt32 _uiStepNr = 0;
        private UInt32 _StepsNr = 0;

        public UInt32[] Steps = new UInt32[30];
        #endregion

        #region Constructor
        public LogSteps()
        {

        }
        #endregion

        #region methods

        private void Update()
        {
            // The index wraps from 29 back to 0, so the first recorded value lands in Steps[1].
            if (_StepsNr < (Steps.Length - 1))
            {
                _StepsNr++;
            }
            else
            {
                _StepsNr = 0;
            }

            Steps[_StepsNr] = _uiStepNr;

            _uiLastStepNr = _uiStepNr;
        }
        #endregion
    }
}
