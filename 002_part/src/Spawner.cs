/*
 * Decides when and what to spawn along a run. Once the distance passes the last spawn plus a
 * random gap, it picks an item by weight and asks the segment generator to place it. The gap is
 * only redrawn when placement succeeds.
 */
using UnityEngine;

[System.Serializable]
public class Spawner
{
    public InteractiveItem[] ListOfItems;

    public float generationDistance;
    public float lastGenerationDistance;

    public float MinGenerationDistance = 2f;
    public float MaxGenerationDistance = 4f;

    public float GenerationDistance { get { return generationDistance; } set { generationDistance = value; } }
    public float LastGenerationDistance { get { return lastGenerationDistance; } set { lastGenerationDistance = value; } }

    public void UpdateGenerationDistance(float distance)
    {
        // Random.Range with floats includes both ends, so the gap is 2 to 4 by default.
        generationDistance = Random.Range(MinGenerationDistance, MaxGenerationDistance);
        LastGenerationDistance = distance;
        
    }

    public virtual void Init(float distance)
    {
        UpdateGenerationDistance(distance);
    }

    public virtual void Update(float currentDistance)
    {
        Update(currentDistance, GetRandomItem(null));
    }

    public virtual void Update(float currentDistance, InteractiveItem[] listToChooseFrom)
    {
        // Stores a non-empty list, so later calls to the one-argument Update also pick from it.
        if (listToChooseFrom != null && listToChooseFrom.Length > 0)
            ListOfItems = listToChooseFrom;
        Update(currentDistance, GetRandomItem(listToChooseFrom));
    }

    public virtual void Update(float currentDistance, InteractiveItem itemToSpawn)
    {
        if (itemToSpawn == null)
        {
            return;
        }

        // E.g. a last spawn at 100 with a gap of 3 spawns once distance exceeds 103; a failed
        // placement leaves both values, so the next call retries.
        if (currentDistance > LastGenerationDistance + GenerationDistance)
        {
            if (SegmentsGenerator.Instance.GenerateItemsAtLeaves(itemToSpawn))
            {
                UpdateGenerationDistance(currentDistance);
            }
        }
    }

    private InteractiveItem GetRandomItem(InteractiveItem[] list)
    {
        // Checks the stored list even when a list is passed in; the list overload stores a
        // non-empty list first.
        if (ListOfItems.Length <= 0)
        {
            return null;
        }

        InteractiveItem[] currentList = ListOfItems;

        if (list != null && list.Length > 0)
        {
            currentList = list;
        }

        //Get total weight
        int totalWeight = 0;
        int itemToSpawnIndex = 0;
        int listLength = currentList.Length;

        for (int index = 0; index < listLength; index++)
        {
            totalWeight += currentList[index].SpawningWeight;
        }

        //Check if nothing will be generated
        if (totalWeight == 0)
        {
            return null;
        }

        // Integer Random.Range excludes the maximum, so the value runs from 0 to totalWeight minus
        // 1.
        int randomValue = Random.Range(0, totalWeight);

        // Walks the weights, subtracting each: with weights 3, 1, 0, values 0 to 2 choose the
        // first, 3 chooses the second, and zero-weight items are never chosen.
        for (int index = 0; index < listLength; index++)
        {
            if (randomValue < currentList[index].SpawningWeight)
            {
                itemToSpawnIndex = index;
                break;
            }

            randomValue -= currentList[index].SpawningWeight;
        }

        return currentList[itemToSpawnIndex];
    }

}
