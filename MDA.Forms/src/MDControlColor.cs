/*
 * Remembers a control's normal back and fore colors and swaps in read-only colors on request. The
 * constructor subscribes to the control's two color-change events and seeds the stored colors from
 * the control. While Enabled is true, each color change the control makes is copied into the
 * stored colors. ChangeColorOnReadOnly turns Enabled off while it paints, so its own writes do not
 * overwrite the stored colors. Close removes both event subscriptions.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
	public class MDControlColor
	{
        private Control _Control;
        private Color _BackColor = Color.Empty;
        private Color _ForeColor = Color.Empty;
        /// <summary>
        /// When false, color changes on the control are not copied into the stored colors.
        /// </summary>
        private bool _Enabled = true;

        public MDControlColor(Control control)
		{
			_Control = control;
            _Control.BackColorChanged += new EventHandler(OnBackColorChanged);
            _Control.ForeColorChanged += new EventHandler(OnForeColorChanged);
            _BackColor = _Control.BackColor;
            _ForeColor = _Control.ForeColor;
		}

        public void Close()
        {
            _Control.BackColorChanged -= new EventHandler (OnBackColorChanged);
            _Control.ForeColorChanged -= new EventHandler (OnForeColorChanged);
        }

		public bool Enabled
		{
			get	{ return _Enabled; }
			set	{ _Enabled = value; }
		}

		public Color BackColor
		{
			get	{ 	return _BackColor; }
		}

		public Color ForeColor
		{
			get	{	return _ForeColor; }
		}

		private void OnBackColorChanged(object sender, EventArgs e)
		{
            if (_Enabled)
            {
                _BackColor = _Control.BackColor;
            }
		}

		private void OnForeColorChanged(object sender, EventArgs e)
		{
            if (_Enabled)
            {
                _ForeColor = _Control.ForeColor;
            }
		}

        public void ChangeColorOnReadOnly(bool readOnly)
        {
            bool enable = _Enabled;
            // Turned off so the assignments below, which raise the change events, leave the stored
            // normal colors untouched; the finally restores the caller's value even if an
            // assignment throws.
            _Enabled = false;
            try
            {
                Color backColor = this.BackColor;
                Color foreColor = this.ForeColor;

                if (readOnly)
                {
                    // Color.Empty in TColor means no read-only color is set, so that channel keeps
                    // the stored normal color.
                    if (TColor.ReadOnlyBackColor != Color.Empty)
                        backColor = TColor.ReadOnlyBackColor;
                    if (TColor.ReadOnlyForeColor != Color.Empty)
                        foreColor = TColor.ReadOnlyForeColor;
                }

                // With readOnly false this writes the stored colors back, undoing an earlier
                // read-only change.
                if (_Control.BackColor != backColor)
                    _Control.BackColor = backColor;
                if (_Control.ForeColor != foreColor)
                    _Control.ForeColor = foreColor;
            }
            finally
            {
                _Enabled = enable;
            }
        }
	}

}
