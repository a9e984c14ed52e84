/*
 * Builds a two-column field editor inside a caller-supplied panel, with read-only name boxes on
 * the left and value editors on the right, and reads the edited values back. The constructor lays
 * out one row per visible field of a FieldSectWrapper and records each value editor in
 * _ControlsList. GetData later walks that list to produce a new wrapper carrying the current
 * values.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;
//
using Utilities;
using ReportManager.ReportParsers;

namespace Pages.Report.Forms
{
	/// <summary>
	/// Summary description for GridControl.
	/// </summary>
	public class GridControl : UserControl
	{
		#region Private Data

		private System.ComponentModel.IContainer components;
		private static readonly int					LABEL_TO_EDITOR_GAP	= 1;
		private static readonly int					FIELD_TO_FIELD_GAP	= 1;

		/// <summary>
		/// Holds only the value editors, in row order, because GetData reads its results from them.
		/// </summary>
		private List<Control>						_ControlsList		= new List<Control>();

		#endregion //Private Data
		
		#region Public Data

		/// <summary>
		/// Rebuilds a wrapper from the editors, so fields that were hidden at layout time are
		/// absent from the result.
		/// </summary>
		public ReportManager.ReportParsers.FieldSectWrapper GetData	()
		{
			if( _ControlsList == null || (_ControlsList.Count == 0) )
				return new ReportManager.ReportParsers.FieldSectWrapper();		

			return _ControlsList.Aggregate( new FieldSectWrapper(),
								( (FieldSectWrapper seed, Control ctrl )=> {
									// Copies the FieldSection kept in the control's Tag rather
									// than editing it, then overwrites Info with what the control
									// shows, which for a combo box is the selected item text.
									FieldSection	_section = new FieldSection( ctrl.Tag as FieldSection );

									_section.Info = ctrl.Text;
									seed.Add( _section);

									return seed;
									})

								);
		}
		
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion //Public Data

			#region Component Designer generated code

			/// <summary> 
			/// Required method for Designer support - do not modify 
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent()
            {
                this.components = new System.ComponentModel.Container();
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            }

		#endregion // Component Designer generated code

		#region Constructors

		/// <summary>
		/// Private, so every instance is built through the constructor that lays out fields.
		/// </summary>
		private GridControl()
		{
			InitializeComponent();
		}

		public GridControl( Panel _Panel, FieldSectWrapper _FieldContainer, bool _bReadOnly ) : this()
		{
			UpdateFields( _Panel, _FieldContainer, _bReadOnly );
			this.Dock				= DockStyle.Fill;
		}
		#endregion //Constructors

		#region Specific Behaviors Realization

		/// <summary>
		/// Places each row at vertForm and then moves down by the taller control plus
		/// FIELD_TO_FIELD_GAP. For example, two 21-pixel boxes move the next row from 1 to 23.
		/// </summary>
		void UpdateFields( Panel _Panel, FieldSectWrapper _FieldContainer, bool _bReadOnly )
		{
			int vertForm		= 1;
			int horizontForm	= 1;
			// Takes 16 pixels off the usable width when the panel's vertical scroll bar is
			// showing.
			int scrollWidth		= _Panel.VerticalScroll.Visible ? 16 : 0;
			
			// Splits the remaining width evenly between the two columns with integer division. For
			// example, width 400 with the scroll bar showing gives (400 - 2 - 1 - 16) / 2 = 190.
			int editorWidt		= ( _Panel.Width - horizontForm*2 - LABEL_TO_EDITOR_GAP - scrollWidth ) / 2;
						
			_Panel.SuspendLayout();
			_Panel.Controls.Clear();
			
			if( _FieldContainer !=null )
			{
				for( int i = 0, count = _FieldContainer.Count; i < count ; i ++ )
				{
					if( _FieldContainer[i].Visible )
					{
						TextBox			tb	= new TextBox();

						tb.AutoSize			= false;
						tb.Location			= new System.Drawing.Point( horizontForm, vertForm );
						tb.Size				= new System.Drawing.Size( editorWidt, 21);
						tb.ReadOnly			= true;
						tb.BackColor		= Color.White;
						tb.Text				= _FieldContainer[i].Name;
						
						// Mandatory fields are marked only by a blue name.
						if( _FieldContainer[i].Mandatory )
						{
							tb.ForeColor	= Color.Blue;
						}

						Control _ctrl		= null;

						switch( _FieldContainer[i].Type )
						{
							case FieldType.B://bool
							{
								_ctrl = 	new ButtonInTextBox(_Panel,
															new System.Drawing.Point( horizontForm + tb.Width + LABEL_TO_EDITOR_GAP, vertForm ),
															new System.Drawing.Size( editorWidt, 21),
															true,
															_bReadOnly );

								_ctrl.Text			= _FieldContainer[i].Info;
								_ctrl.Tag			= new FieldSection( _FieldContainer[i] );
								break;
							}

							case FieldType.E://enumerator
							{
								_ctrl				= new System.Windows.Forms.ComboBox();

								_ctrl.Tag			= new FieldSection( _FieldContainer[i] );

								 ((ComboBox)_ctrl).Size				= new System.Drawing.Size( editorWidt, 21);
								 ((ComboBox)_ctrl).Location			= new System.Drawing.Point( horizontForm + LABEL_TO_EDITOR_GAP + tb.Width, vertForm );
								 ((ComboBox)_ctrl).DropDownStyle	= ComboBoxStyle.DropDownList;
								 ((ComboBox)_ctrl).Items.AddRange(_FieldContainer[i].ComboToArray());

								// An empty Info selects the first item. A value not in the list
								// gives IndexOf -1, which leaves the combo box with no selection.
								int index			= string.IsNullOrEmpty(_FieldContainer[i].Info) ? 0 : ((ComboBox)_ctrl).Items.IndexOf(_FieldContainer[i].Info);
								 ((ComboBox)_ctrl).SelectedIndex		= index;
			// right margin should be 0 to bind control with right border of panel
								 ((ComboBox)_ctrl).Anchor			= (AnchorStyles.Top |
																	   AnchorStyles.Left | 
																	   AnchorStyles.Right );

								break;
							}
						}

						_Panel.Controls.Add( tb );
						_Panel.Controls.Add( _ctrl );

						_ControlsList.Add( _ctrl );
						
						vertForm +=  Math.Max( tb.Height, _ctrl.Height ) + FIELD_TO_FIELD_GAP;
					}
				}
			}
			
			_Panel.ResumeLayout(false);
			_Panel.PerformLayout();
		}
	
		#endregion //Specific Behaviors Realization
	}
}
