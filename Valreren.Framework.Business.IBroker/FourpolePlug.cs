/*
 * Models one plug as a plug number plus three independent status flags, with an enum naming those
 * states by value; both constructors start all three flags false.
 */
namespace Valreren.Framework.Business.IBroker
{
	/// <summary>
	/// Values 0, 1 and 2 name the same three states that FourpolePlug keeps as separate bool
	/// properties.
	/// </summary>
	public enum FourpoleSignals
	{
		CompressorRunning	= 0,
		Defrosting			= 1,
		TemperatureInRange	= 2
	}

	/// <summary>
	/// This class presents a model for the 4-pole plugs on the RMLs
	/// </summary>
	public class FourpolePlug
	{
		private byte	plugNo_;					
		private bool 	compressorRunning_;			
		private bool	defrosting_;

		private bool    temperatureInRange;
		public byte PlugNo
		{
			get{return this.plugNo_;}
			set{this.plugNo_ = value;}
		}
		public bool CompressorRunning
		{
			get{return this.compressorRunning_;}
			set{this.compressorRunning_ = value ;}
		}
		public bool Defrosting
		{
			get{return this.defrosting_;}
			set{this.defrosting_ = value;}
		}
		public bool TemperatureInRange
		{
			get{ return this.temperatureInRange ;}
			set{this.temperatureInRange = value ;}
		}

		public FourpolePlug(byte plugNo)
		{
			this.PlugNo				= plugNo;
			this.CompressorRunning	= false;
			this.Defrosting			= false;
			this.TemperatureInRange = false;
		}

		/// <summary>
		/// Sets PlugNo to 0, so a plug built this way cannot be told apart by number from one built
		/// with plugNo 0.
		/// </summary>
		public FourpolePlug()
		{
			this.PlugNo				= 0;
			this.CompressorRunning	= false;
			this.Defrosting			= false;
			this.TemperatureInRange = false;
		}
	}
}
