/*
 * A small topmost window with one progress bar whose value and title show the integer percentage
 * iCurrentValue*100/iMaxValue. The caller sets the maximum count in the constructor, then advances
 * it by one unit, by a percentage, or by raising the maximum. Every percentage uses integer
 * division and truncates.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ProjectForm.Model.Tools;

namespace ProjectForm.Userforms
{
	/// <summary>
	/// Summary description for Loading.
	/// </summary>
	public class Loading : System.Windows.Forms.Form
	{
      #region Attributs
		private System.ComponentModel.IContainer components;
      private System.Windows.Forms.ProgressBar prgLoad;
      /// <summary>
      /// This is never 0 after construction, because the constructor replaces 0 with 1.
      /// </summary>
      private int iMaxValue;
      private int iCurrentValue;
      #endregion

      #region public functions
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
         this.prgLoad = new System.Windows.Forms.ProgressBar();
         this.SuspendLayout();
         // 
         // prgLoad
         // 
         this.prgLoad.Location = new System.Drawing.Point(12, 11);
         this.prgLoad.Name = "prgLoad";
         this.prgLoad.Size = new System.Drawing.Size(347, 23);
         this.prgLoad.TabIndex = 0;
         // 
         // Loading
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(371, 46);
         this.Controls.Add(this.prgLoad);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
         this.Name = "Loading";
         this.ShowIcon = false;
         this.TopMost = true;
         this.ResumeLayout(false);

      }
#endregion

      /// <summary>
      /// Constructeur avec dans le paramètre maxValue la valeur maximal de l'avancement de la barre.
      /// </summary>
      /// <param name="iMaxValue"></param>
      public Loading(int iMaxValue)
      {
         float dPourcentage;

         // Replacing 0 with 1 keeps the percentage divisions from dividing by zero.
         this.iMaxValue=(iMaxValue == 0 ? 1 : iMaxValue);

         this.iCurrentValue=0;        
        
         InitializeComponent();


         // The division is done in integers before the result is stored in the float, so any
         // fraction is already lost.
         dPourcentage=(this.iCurrentValue*100)/this.iMaxValue;

         this.prgLoad.Value = (int)dPourcentage;
         this.Text="  "+dPourcentage+"%";
      }
      #endregion

      /// <summary>
      /// Incrémente la valeur de la barre de + 1
      /// </summary>
      public void increment()
      {
         float dPourcentage;

         this.iCurrentValue++;

         // Example: current 1 with max 3 gives 100/3 = 33, so the title is "  33%". A ProgressBar
         // with the default 0 to 100 range throws if Value goes past 100, so callers must not
         // increment beyond the maximum.
         dPourcentage=(this.iCurrentValue*100)/iMaxValue;

         this.prgLoad.Value = (int)dPourcentage;
         this.Text="  "+dPourcentage+"%";
      }

      /// <summary>
      /// Incrémente la valeur de la barre (en pourcentage iPartInPercent)
      /// </summary>
      /// <param name="iPartInPercent"></param>
      public void increment(int iPartInPercent)
      {
         float dPourcentage;

         //Calcul du nombre de valeur à incrémenter
         int iIncrementation = (iPartInPercent * iMaxValue) / 100;

         this.iCurrentValue+=iIncrementation;

         dPourcentage=(this.iCurrentValue*100)/iMaxValue;

         this.prgLoad.Value = (int)dPourcentage;
         this.Text="  "+dPourcentage+"%";
      }

      /// <summary>
      /// Retourne la valeur actuelle de la barre.
      /// </summary>
      /// <returns></returns>
      public int getCurrentValue()
      {
         return iCurrentValue;
      }

      /// <summary>
      /// Retourne la valeur maximal de la barre.
      /// </summary>
      /// <returns></returns>
      public int getMaxValue()
      {
         return iMaxValue;
      }
      
      /// <summary>
      /// Retourne le pourcentage d'avancement de la barre.
      /// </summary>
      /// <returns></returns>
      public float getPercentCompleted()
      {
         // The integer percentage is converted to float, so the result is always a whole number.
         return (this.iCurrentValue*100)/iMaxValue;
      }

      /// <summary>
      /// Retourne la valeur iNewMaxValue sur le nouveau maximum de la barre.
      /// </summary>
      /// <param name="iNewMaxValue"></param>
      public void setMaxValue(int iNewMaxValue)
      {
         float dPourcentage;

         // The call is ignored when the new maximum is 0 or not above the current value. Example:
         // current 5 with new maximum 5 changes nothing.
         if ((iNewMaxValue != 0)&&(iCurrentValue<iNewMaxValue))
         {
            this.iMaxValue=iNewMaxValue;
            
            dPourcentage=(this.iCurrentValue*100)/iMaxValue;

            this.prgLoad.Value = (int)dPourcentage;
            this.Text="  "+dPourcentage+"%";
         }
      }


	}
}
