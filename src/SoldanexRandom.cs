using UnityEngine;

public static class SoldanexRandom
{
    /// <summary>
    /// An index drawn with probability weight / sum of weights, from UnityEngine.Random, so a caller
    /// that swaps Random.state in around the call draws from its own stream.
    /// </summary>
    public static int WeightedIdx( params int[] weights )
    {
        int sum = 0;
        foreach( var weight in weights )
        {
            sum += weight;
        }

        int pick = Random.Range( 0, sum );
        for( int i = 0 ; i < weights.Length ; i++ )
        {
            pick -= weights[i];
            if( pick < 0 )
            {
                return i;
            }
        }

        // every weight is zero
        return -1;
    }
}
