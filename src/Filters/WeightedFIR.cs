/*
 * Time-weighted average over the last duration seconds: samples are joined by straight lines, and
 * the area under them is divided by duration.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Filters
{
	public class WeightedFIR : Filter
	{
		private double init;
		private double duration;
		Queue< KeyValuePair< double, double > > points;
		
		public WeightedFIR( double duration ) : this( 0, duration ) {}
		
		public WeightedFIR( double init, double duration )
		{
			this.init = init;
			this.duration = duration;
			this.points = new Queue< KeyValuePair<double, double> >();
		}
		
		public void push( double datum )
		{
			points.Enqueue( new KeyValuePair< double, double >(Time.time, datum ) );
			double now = Time.time;
			// Each expired sample becomes init, the value assumed at the start of the window.
			while(points.Count > 0 && now - this.points.Peek().Key > duration)
				init = points.Dequeue().Value;
		}
		
		public double get()
		{
			double now = Time.time;
			while(points.Count > 0 && now - this.points.Peek().Key > duration)
				init = points.Dequeue().Value;
			
			if (points.Count == 0)
				return init;
			
			double integral = 0;
			KeyValuePair< double, double > prev =
				new KeyValuePair< double, double >( now - duration, init );
			foreach( KeyValuePair<double, double> next in points )
			{
				double avg = (prev.Value + next.Value) / 2;
				integral += avg * (next.Key - prev.Key);
				
				prev = next;
			}
			integral += prev.Value * (now - prev.Key);
			
			return integral / duration;
		}
		
		public void reset( double init )
		{
			this.init = init;
			points.Clear();
		}
	}
}
