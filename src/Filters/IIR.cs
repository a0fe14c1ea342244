/*
 * Exponential smoothing filters: each push blends the new sample into a running value, and get
 * returns that value without changing it.
 */
using UnityEngine;
using System;

namespace Filters
{
	public class IIR : Filter
	{
		double accum = 0;
		double factor;
		
		public IIR( double memoryfactor ) : this( 0, memoryfactor ) {}
		
		public IIR( double init, double memoryfactor )
		{
			this.accum = init;
			this.factor = memoryfactor;
		}
		
		public void push( double datum )
		{
			// With factor 0.9, accum 0 and datum 10, accum becomes 1, so a factor near 1 responds
			// slowly.
			accum = accum * factor + datum * (1-factor);
		}
				
		public double get()
		{
			return accum;
		}
		
		public void reset( double init )
		{
			accum = init;
		}
	}

	public class TimedIIR : Filter
	{
		double accum = 0;
		double halflife;
		double lastTime;
		
		public TimedIIR( double halflife ) : this( 0, halflife ) {}
		public TimedIIR( double init, double halflife )
		{
			this.accum = init;
			this.halflife = halflife;
			this.lastTime = double.NegativeInfinity;
		}
		
		public void push( double datum )
		{
			double now = Time.time;
			// The old value's weight halves every halflife seconds since the last push; on the
			// first push lastTime is negative infinity, so the weight is 0 and accum becomes the
			// datum.
			double memoryfactor = Math.Pow( 0.5, (now - lastTime) / halflife );
			lastTime = now;
			accum = accum * memoryfactor + datum * (1-memoryfactor);
		}

		public double get()
		{
			return accum;
		}
		
		public void reset( double init )
		{
			accum = init;
		}
	}
}
