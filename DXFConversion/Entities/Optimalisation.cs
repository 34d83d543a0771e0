/*
 * Reorders figures into one chain by greedy nearest neighbour, so each next figure begins near
 * where the chain ends or ends near where it begins. The inputs are cloned first, so the caller's
 * figures are never reversed or altered. A figure is reversed when that brings its nearer endpoint
 * to the joint. The input must hold at least one figure, because First() on an empty list throws
 * InvalidOperationException.
 */
#region ***** Using *****
using System;
using System.Collections.Generic;
using System.Linq;
using DXFConversion.Entities.Commands;
using CommonToolsLibrary;
using DXFConversion.Entities.Extensions;
#endregion

namespace DXFConversion.Entities
{
    public static class Optimalisation
    {
        public static List<Figure> Optimize(this List<Figure> figureList)
        {
            List<Figure> allfigures = new List<Figure>();
            foreach (var fig in figureList)
                allfigures.Add(fig.Clone());

            List<Figure> result = new List<Figure>();
            result.Add(allfigures.First());
            allfigures.RemoveAt(0);

            while (allfigures.Any())
            {
                // Both chain ends are read again on each pass because prepending changes the first
                // figure.
                var start = result.First().Start;
                var end = result.Last().End;

                double distance = double.PositiveInfinity;
                Figure closest = null;
                bool reverse = false;
                bool inFront = false;

                // Four joins are tried for each candidate: start to chain end (append), end to
                // chain end (append reversed), start to chain start (prepend reversed) and end to
                // chain start (prepend). The strict comparison keeps the earliest candidate and
                // earliest join on ties. For example, with the chain ending at (10,0) and a
                // candidate ending at (10,0.001), the second test wins, so the candidate is
                // reversed and appended.
                foreach (var figure in allfigures)
                {
                    double currentDistance;
                    currentDistance = figure.Start.DistanceTo(end);
                    if (currentDistance < distance)
                    {
                        distance = currentDistance;
                        closest = figure;
                        reverse = false;
                        inFront = false;
                    }

                    currentDistance = figure.End.DistanceTo(end);
                    if (currentDistance < distance)
                    {
                        distance = currentDistance;
                        closest = figure;
                        reverse = true;
                        inFront = false;
                    }

                    currentDistance = figure.Start.DistanceTo(start);
                    if (currentDistance < distance)
                    {
                        distance = currentDistance;
                        closest = figure;
                        reverse = true;
                        inFront = true;
                    }

                    currentDistance = figure.End.DistanceTo(start);
                    if (currentDistance < distance)
                    {
                        distance = currentDistance;
                        closest = figure;
                        reverse = false;
                        inFront = true;
                    }

                }

                Figure newcloset = closest.Clone();
                if (reverse) newcloset = newcloset.Reverse();
                if (inFront) result.Insert(0, newcloset);
                else result.Add(newcloset);
                // Removing by reference drops exactly the chosen pool entry; the chain holds its
                // own clone of it.
                allfigures.Remove(closest);
            }

            return result;
        }

    }

}
