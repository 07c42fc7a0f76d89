/*
 * Backpack inventory reached through a cached lookup of its panel clone under the Canvas; its
 * slots come from the inherited Awake.
 */
using UnityEngine;

public class Knapsack : Inventory {
    private static Knapsack _instance;

    public Knapsack() {

    }

    public static Knapsack Instance {
        get {
            if (_instance == null) {
                _instance = GameObject.Find("Canvas/KnapsackPanel(Clone)").GetComponent<Knapsack>();
            }
            return _instance;
        }
    }

    private void Start() {
    }

    private void Update() {
    }
}
