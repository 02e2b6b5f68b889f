/*
 * Holds a static float tempo, shared process-wide, starting at zero.
 */
using UnityEngine;

public class ParametrosExecucao
{
	public ParametrosExecucao()
	{

    }
	
    public static float tempo = 0;

	
}
