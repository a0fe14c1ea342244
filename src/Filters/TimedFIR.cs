/*
 * Keeps the samples pushed in the last duration seconds of Time.time, in arrival order, and
 * returns their sum divided by duration: a per-second rate, not a mean.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Filters
{
	public class TimedFIR : Filter
	{
		#region Filter
		private double duration;
		Queue< KeyValuePair< double, double > > points;
			
		public TimedFIR( double duration )
		{
			this.duration = duration;
			points = new Queue< KeyValuePair<double, double> >();
		}
		
		public void push( double datum )
		{
			double now = Time.time;
			points.Enqueue(
				new KeyValuePair<double, double>( now, datum ) );
			while(points.Count > 0 && now - points.Peek().Key > duration)
			{
				points.Dequeue();	
			}
		}
		
		public double get()
		{
			double now = Time.time;
			// Expired samples are also dropped here, so get falls to 0 once no push has come
			// within duration.
			while(points.Count > 0 && now - points.Peek().Key > duration)
			{
				points.Dequeue();
			}
			
			double sum = 0;
			foreach(KeyValuePair< double, double> p in points)
				sum += p.Value;
			
			return sum/duration;
		}
		
		public void reset( double init )
		{
			points.Clear();
		}
		#endregion
	}
}
