/*
 * Captures the data validation settings of the active cell as a snapshot and writes that snapshot
 * onto a range. Load reads the active validator's active cell, or falls back to fixed defaults
 * when there is no range or no validation. It returns true only when the values differ from the
 * last snapshot, so repeated calls report change only once. Apply replaces whatever validation a
 * range has with the stored values. LooksLike compares two snapshots field by field, so Load
 * should run on both before they are compared or applied.
 */
using System;
using SpreadsheetGear;

internal abstract class DataValidationCommands
{
    internal class DataValidationInfo
    {
        internal SpreadsheetGear.ValidationType _type;
        internal SpreadsheetGear.ValidationOperator _operator;
        internal SpreadsheetGear.ValidationAlertStyle _alertStyle;
        internal string _formula1;
        internal string _formula2;
        internal string _errorMessage;
        internal string _errorTitle;
        internal string _inputMessage;
        internal string _inputTitle;
        internal bool _ignoreBlank;
        internal bool _inCellDropdown;
        internal bool _showError;
        internal bool _showInputMessage;
        /// <summary>
        /// Stays false until the first Load, which makes that first call return true even when the
        /// values read equal the field defaults.
        /// </summary>
        bool _loaded;

        /// <summary>
        /// Compares every setting except _loaded; the static string.Equals treats two nulls as
        /// equal, and other must be non-null.
        /// </summary>
        internal bool LooksLike(DataValidationInfo other) =>
            _type == other._type &&
            _operator == other._operator &&
            _alertStyle == other._alertStyle &&
            _ignoreBlank == other._ignoreBlank &&
            _inCellDropdown == other._inCellDropdown &&
            _showInputMessage == other._showInputMessage &&
            _showError == other._showError &&
            string.Equals(_formula1, other._formula1) &&
            string.Equals(_formula2, other._formula2) &&
            string.Equals(_inputTitle, other._inputTitle) &&
            string.Equals(_inputMessage, other._inputMessage) &&
            string.Equals(_errorTitle, other._errorTitle) &&
            string.Equals(_errorMessage, other._errorMessage);
        
        /// <summary>
        /// Returns true when the stored snapshot was replaced and false when the values read match
        /// the previous snapshot exactly.
        /// </summary>
        internal bool Load(CommandManagerSource commandManagerProvider)
        {
            var validator = commandManagerProvider.CommandManager.ActiveValidator;
            SpreadsheetGear.ValidationType type;
            SpreadsheetGear.ValidationOperator operator_;
            SpreadsheetGear.ValidationAlertStyle alertStyle;
            bool ignoreBlank, inCellDropdown, showInputMessage, showError;
            string formula1, formula2, inputTitle, inputMessage, errorTitle, errorMessage;
            // Validation is read only when there is a range and its active cell carries a rule;
            // otherwise the defaults below are used.
            if (validator.HasRange && validator.ActiveCell.HasValidation)
            {
                SpreadsheetGear.IValidation validation = validator.ActiveCell.Validation;
                type = validation.Type;
                operator_ = validation.Operator;
                alertStyle = validation.AlertStyle;
                ignoreBlank = validation.IgnoreBlank;
                inCellDropdown = validation.InCellDropdown;
                showInputMessage = validation.ShowInputMessage;
                showError = validation.ShowError;
                // Strings are stored and compared in the form TextUtility.Normalize returns, so
                // the equality check below sees the same form that was kept last time.
                formula1 = TextUtility.Normalize(validation.Formula1, true);
                formula2 = TextUtility.Normalize(validation.Formula2, true);
                inputTitle = TextUtility.Normalize(validation.InputTitle, true);
                inputMessage = TextUtility.Normalize(validation.InputMessage, true);
                errorTitle = TextUtility.Normalize(validation.ErrorTitle, true);
                errorMessage = TextUtility.Normalize(validation.ErrorMessage, true);
            }
            else
            {
                // With no rule, enums take their default value, all four flags are true and every
                // string is null; selecting two unvalidated cells in a row makes the second Load
                // return false.
                type = default;
                operator_ = default;
                alertStyle = default;
                ignoreBlank = true;
                inCellDropdown = true;
                showInputMessage = showError = true;
                formula1 = formula2 = inputTitle = inputMessage = errorTitle = errorMessage = null;
            }
            
            // The comparison runs against the local values before any field is overwritten, so an
            // unchanged selection leaves the snapshot and _loaded as they were.
            if (_loaded && type == _type && operator_ == _operator && alertStyle == _alertStyle && ignoreBlank == _ignoreBlank && inCellDropdown == _inCellDropdown && showInputMessage == _showInputMessage && showError == _showError && 
                string.Equals(formula1, _formula1) && string.Equals(formula2, _formula2) && string.Equals(inputTitle, _inputTitle) && string.Equals(inputMessage, _inputMessage) && string.Equals(errorTitle, _errorTitle) && string.Equals(errorMessage, _errorMessage))
                return false;
            _type = type;
            _operator = operator_;
            _alertStyle = alertStyle;
            _ignoreBlank = ignoreBlank;
            _inCellDropdown = inCellDropdown;
            _showInputMessage = showInputMessage;
            _showError = showError;
            _formula1 = formula1;
            _formula2 = formula2;
            _inputTitle = inputTitle;
            _inputMessage = inputMessage;
            _errorTitle = errorTitle;
            _errorMessage = errorMessage;
            _loaded = true;
            return true;
        }

        internal void Apply(SpreadsheetGear.IRange range)
        {
            // Any existing rule is deleted first, so Add starts from an empty validation rather
            // than the range's current one.
            if (range.HasValidation)
                range.Validation.Delete();
            // Validation is fetched again after Delete, rather than reusing the object from before
            // the deletion.
            var v = range.Validation;
            // Add sets the type, alert style, operator and both formulas; titles, messages and
            // flags are set afterwards because Add takes none of them.
            v.Add(_type, _alertStyle, _operator, _formula1, _formula2);
            v.InputTitle = _inputTitle;
            v.InputMessage = _inputMessage;
            v.ErrorTitle = _errorTitle;
            v.ErrorMessage = _errorMessage;
            v.ShowInputMessage = _showInputMessage;
            v.ShowError = _showError;
            v.IgnoreBlank = _ignoreBlank;
            v.InCellDropdown = _inCellDropdown;
        }
    }
}
