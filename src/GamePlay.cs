/*
 * Drives the eagle's interactions with tagged trigger volumes: eating carcasses, drinking, picking
 * up and dropping objects, and crediting quests. Unity calls the trigger methods as the eagle's
 * collider overlaps objects tagged Dead, Pickable, Findable, Drink or DropPoint. Touching a quest
 * object raises its progress in QuestStatC, while carrying it to a drop point pays nest, mate,
 * food and experience rewards. Eating and drinking share the ActionBar fill and the Action/triger
 * flags, so one fill runs at a time and leaving its trigger cancels it. Picking and dropping go
 * through the shared BaldEagleCharacterScript.ins.Picked flag and PickPoint's first child, and
 * each hands control back through hold() a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using ControlFreak2;

public class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Found once in Start and used for its GameBtns and mapPnl panels, which the eat and drink
    /// flows hide and then restore.
    /// </summary>
    QuestManager questManager;
    GameObject mainModel;
    /// <summary>
    /// mainCam and EatCam are swapped while eating; waitForCam swaps them back and resets EatCam to
    /// the pose of eatCamInitialPos.
    /// </summary>
    public GameObject mainCam, EatCam;
    public Transform eatCamInitialPos;
    public GameObject eat, drinkBtn, pickBtn, dropBtn;
    /// <summary>
    /// Kinds read from EnemyPickedCheck.ObjectType when an object is delivered to a drop point:
    /// Flower, Stick, Ring and Necklace each pay a different reward, an Enemy-type carcass pays
    /// food, and Fireworks pays nothing there.
    /// </summary>
    public enum PickableObjects
    {
        Stick,
        Necklace,
        Ring,
        Fireworks,
        Enemy,
        Flower
    };

    public Image ActionBar;
    public static bool isCompleted;
    /// <summary>
    /// Action is true while an eat or drink fill is running; triger blocks a second start until
    /// that fill completes or its trigger is left.
    /// </summary>
    public bool Action, picked, triger;
    /// <summary>
    /// FoodCount is saved in PlayerPrefs under "FoodCount"; EatCount only counts completed eats and
    /// is not saved.
    /// </summary>
    public int EatCount, DropCount, FoodCount, FindCount, CheckPoint;
    public AnimationClip EatAnimation;
    public bool questIsAvailable;
    /// <summary>
    /// Set in Start, so it points at the most recently started instance.
    /// </summary>
    public static GamePlay Ins;
    /// <summary>
    /// Static, so it outlives a scene reload; Start puts it back to false.
    /// </summary>
    public static bool mateIsDead = false;
    /// <summary>
    /// questSlot holds quest IDs; a positive ID is used directly as an index into questData and
    /// questProgress, and zero or less means an empty slot.
    /// </summary>
    QuestStatC QuestStat;
    public int[] questID = new int[5];

    void Start()
    {
        Ins = this;

        // GetInt returns 0 when the key has never been saved, so the count starts from zero on a
        // first run.
        FoodCount = PlayerPrefs.GetInt("FoodCount");
        QuestStat = GetComponent<QuestStatC>();
        // Add Quest Manager 
        questManager = FindObjectOfType(typeof(QuestManager)) as QuestManager;
        mateIsDead = false;
        // Set Initial Values
        Time.timeScale = 1;
        mainModel = this.gameObject;
        // Eat button and action bar start hidden with an empty fill; OnTriggerStay shows them only
        // when the eagle is at a carcass.
        eat.SetActive(false);
        ActionBar.gameObject.SetActive(false);
        ActionBar.fillAmount = 0;
        picked = false;
    }

    void Update()
    {
        // Shown every frame while carrying, so hiding it elsewhere (OnTriggerExit, shutPanals)
        // only lasts until the next Update.
        if (BaldEagleCharacterScript.ins.Picked && !dropBtn.activeSelf)
        {
            dropBtn.SetActive(true);
        }

        // Drop-in-place path. The drop button's Animator is enabled only while the eagle is inside
        // a DropPoint trigger, so this branch skips drops there and leaves them to the delivery
        // path in OnTriggerStay.
        if (BaldEagleCharacterScript.ins.Picked && CF2Input.GetKeyDown(KeyCode.F) && !dropBtn.GetComponent<Animator>().enabled)
        {
            dropBtn.SetActive(false);
            eat.SetActive(false);

            print("Somewhere");

            // play drop animation
            GetComponent<Animator>().SetBool("Picked", false);
            BaldEagleCharacterScript.ins.Picked = false;
            // Movement is switched off here and back on by hold() after one second.
            GetComponent<BaldEagleCharacterScript>().enabled = false;
            GetComponent<BaldEagleUserControllerScript>().enabled = false;

            //  Destroy the child
            GameObject g = BaldEagleCharacterScript.ins.PickPoint.GetComponentInChildren<Transform>().GetChild(0).gameObject;
            g.transform.parent = null;
            g.GetComponent<Rigidbody>().isKinematic = false;
            // Unlike the delivery drop, the collider is turned back on, so the object can be
            // picked up again.
            g.GetComponent<BoxCollider>().enabled = true;
            print(g.name);
            if (g.GetComponent<EnemyPickedCheck>())
            {
                g.GetComponent<EnemyPickedCheck>().Picked(false);
                g.GetComponent<EnemyPickedCheck>().Dropped = true;
            }
            // hold controll
            StartCoroutine(hold());
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Marks the eagle as inside a drop point by enabling the drop button's Animator; it is
        // only switched on while something is carried and is switched off again in OnTriggerExit.
        if (dropBtn.gameObject.activeSelf && !dropBtn.GetComponent<Animator>().enabled)
        {
            if (other.tag == "DropPoint")
            {
                dropBtn.GetComponent<Animator>().enabled = true;
            }
        }

        if (other.tag == "Findable" || other.tag == "Pickable")
        {
            // Each active slot is matched by quest ID and a substring of the touched object's
            // name, so a clone named "Ring(Clone)" still counts for quest 8; IDs 3, 4 and 10 have
            // no case here and gain nothing from a touch.
            foreach (int i in QuestStat.questSlot)
            {
                if (i > 0)
                {
                    if (QuestStat.questDataBase.GetComponent<QuestDataC>().questData[i].QuestType == QuestDataC.QuestType.FindPrey || QuestStat.questDataBase.GetComponent<QuestDataC>().questData[i].QuestType == QuestDataC.QuestType.FindAndBring)
                    {
                        // Quest 1 consumes the object: it is deactivated at once and destroyed
                        // after 5 seconds, so it raises no further trigger events and needs no
                        // minimap check.
                        if (i == 1 && other.gameObject.name.Contains("Fireworks"))
                        {
                            // increase progress 
                            QuestStat.questProgress[i]++;
                            // destroy prey
                            Destroy(other.gameObject, 5);
                            // miniMap destroy
                            if (other.gameObject.GetComponentInChildren<bl_MiniMapItem>())
                            {
                                other.gameObject.GetComponentInChildren<bl_MiniMapItem>().DestroyItem(true);
                            }
                            other.gameObject.SetActive(false);
                            // particles
                            GameObject gi = Instantiate(QuestManager.ins.WinParticles, other.transform.position, Quaternion.identity);
                            Destroy(gi, 3.5f);
                            print("1");
                        }
                        // Quests 2 to 11 only count the first touch, while the minimap marker is
                        // still there, and clear the marker here; the object stays in the world so
                        // it can be carried to the nest.
                        if (i == 2 && other.gameObject.name.Contains("Flower") && other.gameObject.GetComponentInChildren<bl_MiniMapItem>())
                        {
                            // increase progress 
                            QuestStat.questProgress[i]++;

                            // miniMap destroy
                            if (other.gameObject.GetComponentInChildren<bl_MiniMapItem>())
                            {
                                other.gameObject.GetComponentInChildren<bl_MiniMapItem>().DestroyItem(true);
                            }
                            // particles
                            GameObject wp = Instantiate(QuestManager.ins.WinParticles, other.transform.position, Quaternion.identity);
                            Destroy(wp, 3.5f);
                            print("2");
                        }
                        if (i == 5 && other.gameObject.name.Contains("Necklace") && other.gameObject.GetComponentInChildren<bl_MiniMapItem>())
                        {
                            // increase progress 
                            QuestStat.questProgress[i]++;

                            // miniMap destroy
                            if (other.gameObject.GetComponentInChildren<bl_MiniMapItem>())
                            {
                                other.gameObject.GetComponentInChildren<bl_MiniMapItem>().DestroyItem(true);
                            }
                            // particles
                            GameObject wp = Instantiate(QuestManager.ins.WinParticles, other.transform.position, Quaternion.identity);
                            Destroy(wp, 3.5f);
                            print("5");
                        }
                        if (i == 6 && other.gameObject.name.Contains("NaughtyHare") && other.gameObject.GetComponentInChildren<bl_MiniMapItem>())
                        {
                            // increase progress 
                            QuestStat.questProgress[i]++;

                            // miniMap destroy
                            if (other.gameObject.GetComponentInChildren<bl_MiniMapItem>())
                            {
                                other.gameObject.GetComponentInChildren<bl_MiniMapItem>().DestroyItem(true);
                            }
                            // particles
                            GameObject wp = Instantiate(QuestManager.ins.WinParticles, other.transform.position, Quaternion.identity);
                            Destroy(wp, 3.5f);
                            print("6");
                        }
                        if (i == 7 && other.gameObject.name.Contains("Mother") && other.gameObject.GetComponentInChildren<bl_MiniMapItem>())
                        {
                            // increase progress 
                            QuestStat.questProgress[i]++;

                            // miniMap destroy
                            if (other.gameObject.GetComponentInChildren<bl_MiniMapItem>())
                            {
                                other.gameObject.GetComponentInChildren<bl_MiniMapItem>().DestroyItem(true);
                            }
                            // particles
                            GameObject wp = Instantiate(QuestManager.ins.WinParticles, other.transform.position, Quaternion.identity);
                            Destroy(wp, 3.5f);
                            print("7");
                        }
                        if (i == 8 && other.gameObject.name.Contains("Ring") && other.gameObject.GetComponentInChildren<bl_MiniMapItem>())
                        {
                            // increase progress 
                            QuestStat.questProgress[i]++;

                            // miniMap destroy
                            if (other.gameObject.GetComponentInChildren<bl_MiniMapItem>())
                            {
                                other.gameObject.GetComponentInChildren<bl_MiniMapItem>().DestroyItem(true);
                            }
                            // particles
                            GameObject wp = Instantiate(QuestManager.ins.WinParticles, other.transform.position, Quaternion.identity);
                            Destroy(wp, 3.5f);
                            print("8");
                        }
                        // Touch requires "Herbs" in the name; the delivery check in OnTriggerStay
                        // looks for "Herb", which such names also contain.
                        if (i == 9 && other.gameObject.name.Contains("Herbs") && other.gameObject.GetComponentInChildren<bl_MiniMapItem>())
                        {
                            // increase progress 
                            QuestStat.questProgress[i]++;

                            // miniMap destroy
                            if (other.gameObject.GetComponentInChildren<bl_MiniMapItem>())
                            {
                                other.gameObject.GetComponentInChildren<bl_MiniMapItem>().DestroyItem(true);
                            }
                            // particles
                            GameObject wp = Instantiate(QuestManager.ins.WinParticles, other.transform.position, Quaternion.identity);
                            Destroy(wp, 3.5f);
                            print("9");
                        }
                        if (i == 11 && other.gameObject.name.Contains("Antique") && other.gameObject.GetComponentInChildren<bl_MiniMapItem>())
                        {
                            // increase progress 
                            QuestStat.questProgress[i]++;

                            // miniMap destroy
                            if (other.gameObject.GetComponentInChildren<bl_MiniMapItem>())
                            {
                                other.gameObject.GetComponentInChildren<bl_MiniMapItem>().DestroyItem(true);
                            }
                            // particles
                            GameObject wp = Instantiate(QuestManager.ins.WinParticles, other.transform.position, Quaternion.identity);
                            Destroy(wp, 3.5f);
                            print("11");
                        }


                    }
                }
            }
        }

    }
    private void OnTriggerStay(Collider other)
    {

        // Runs for every overlapping collider on every physics step; everything in this block
        // needs the eagle to be carrying nothing.
        if (other.gameObject.tag == "Dead" || other.gameObject.tag == "Pickable")
        {
            if (!BaldEagleCharacterScript.ins.Picked)
            {


                if (!Action)
                {
                    // The eat button needs a carcass, the ground and no running fill.
                    if (other.gameObject.tag == "Dead" && BaldEagleCharacterScript.ins.isGrounded)
                    {
                        eat.SetActive(true);
                    }

                }

                // The pick button is offered only in flight, for objects with EnemyTarget or
                // tagged Pickable; any other case hides it, so with several overlapping objects
                // the last call decides.
                if (other.gameObject.GetComponent<EnemyTarget>() && BaldEagleCharacterScript.ins.isFlying)
                {
                    pickBtn.SetActive(true);
                    print("1");
                }
                else if (BaldEagleCharacterScript.ins.isFlying && other.gameObject.tag == "Pickable")
                {
                    pickBtn.SetActive(true);
                    print("2");
                }
                else
                {
                    pickBtn.SetActive(false);
                }

                // triger blocks a second E press from restarting the eat while one is still
                // filling. As the eat button, E needs the ground and a carcass.
                if (CF2Input.GetKeyDown(KeyCode.E) && !triger && other.gameObject.tag == "Dead" && BaldEagleCharacterScript.ins.isGrounded)
                {
                    triger = true;
                    ActionBar.gameObject.SetActive(true);
                    // Switches to EatCam; waitForCam puts mainCam back after the eat completes or
                    // the carcass is left.
                    mainCam.SetActive(false);
                    EatCam.SetActive(true);
                    if (other.gameObject.tag == "Dead")
                    {
                        mainModel.transform.LookAt(other.gameObject.transform);
                    }
                    GetComponent<Animator>().Play("Eat");
                    questManager.GameBtns.SetActive(false);
                    Action = true;
                }

                if (Action)
                {
                    // Fills at 0.2 per second, so reaching 0.9 takes about 4.5 s of staying in the
                    // trigger. Leaving early cancels it (OnTriggerExit).
                    ActionBar.fillAmount += 0.2f * Time.deltaTime;
                    // On completion: +5 eat status, experience with 10 and a random int from 25 to
                    // 49 (the int overload of Random.Range excludes its max), cameras restored by
                    // waitForCam after 1.5 s, and the carcass destroyed 2 seconds later.
                    if (ActionBar.fillAmount > 0.9f)
                    {
                        EatCount++;
                        PlayerStatus.ins.CurrentEatStatus += 5;
                        StartCoroutine(QuestManager.ins.UpdateExperience(10, Random.Range(25, 50)));
                        StartCoroutine(waitForCam());
                        ActionBar.gameObject.SetActive(false);
                        triger = false;
                        // With its collider off the carcass no longer overlaps the eagle, so this
                        // method stops running for it during its last 2 seconds.
                        other.GetComponent<Rigidbody>().isKinematic = false;
                        other.GetComponent<BoxCollider>().enabled = false;
                        ActionBar.fillAmount = 0;
                        eat.SetActive(false);
                        questManager.GameBtns.SetActive(true);
                        Action = false;
                        Destroy(other.gameObject, 2);
                    }
                }
                // P picks up the object this call is for, carcass or Pickable, with no flight
                // check of its own; the object is snapped to PickPoint at zero local position and
                // rotation.
                if (CF2Input.GetKeyDown(KeyCode.P))
                {
                    #region Pick
                    eat.SetActive(false);
                    pickBtn.SetActive(false);
                    // The collider stays off while carried; the drop in Update turns it back on,
                    // the delivery drop leaves it off.
                    other.GetComponent<BoxCollider>().enabled = false;
                    // face the object
                    transform.LookAt(other.gameObject.transform);
                    // play pick animation
                    GetComponent<Animator>().Play("Pick");
                    other.GetComponent<Rigidbody>().useGravity = true;
                    GetComponent<Animator>().SetBool("Picked", true);
                    other.gameObject.transform.parent = BaldEagleCharacterScript.ins.PickPoint.transform;
                    other.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                    other.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    BaldEagleCharacterScript.ins.Picked = true;
                    GetComponent<BaldEagleCharacterScript>().enabled = false;
                    GetComponent<BaldEagleUserControllerScript>().enabled = false;
                    // For Pickable objects the first child is hidden while carried; a delivery
                    // later destroys it when a UI_Enabler is present.
                    if (other.tag == "Pickable")
                    {
                        other.gameObject.GetComponentInChildren<Transform>().GetChild(0).gameObject.SetActive(false);
                    }
                    if (other.GetComponent<EnemyPickedCheck>())
                    {
                        other.GetComponent<EnemyPickedCheck>().Picked(true);
                        other.GetComponent<EnemyPickedCheck>().Dropped = false;
                    }
                    // hold controll
                    StartCoroutine(hold());
                    #endregion


                }
            }
        }

        // Delivery path: F while carrying and overlapping a DropPoint. The collider stays off, so
        // the object no longer raises trigger events, and its EnemyTarget is removed.
        if (BaldEagleCharacterScript.ins.Picked && CF2Input.GetKeyDown(KeyCode.F) && other.gameObject.tag == "DropPoint")
        {
            dropBtn.SetActive(false);
            eat.SetActive(false);

            // play drop animation
            GameObject g = BaldEagleCharacterScript.ins.PickPoint.GetComponentInChildren<Transform>().GetChild(0).gameObject;
            g.transform.parent = null;
            g.GetComponent<Rigidbody>().useGravity = true;
            g.GetComponent<Rigidbody>().isKinematic = false;
            g.GetComponent<BoxCollider>().enabled = false;
            if (g.GetComponent<EnemyTarget>())
            {
                Destroy(g.GetComponent<EnemyTarget>());
            }

            GetComponent<Animator>().SetBool("Picked", false);
            BaldEagleCharacterScript.ins.Picked = false;
            if (g.GetComponent<EnemyPickedCheck>())
            {
                g.GetComponent<EnemyPickedCheck>().Picked(false);
                g.GetComponent<EnemyPickedCheck>().Dropped = true;
            }
            #region Auto destroy
            // Only a carcass whose ObjectType is Enemy feeds the nest: mate +10, nest +5,
            // experience 25/50, and FoodCount is incremented and saved at once, so a saved 3
            // becomes 4 and survives a restart; the carcass is removed after 20 seconds.
            if (g.tag == "Dead" && g.GetComponent<EnemyPickedCheck>() && g.GetComponent<EnemyPickedCheck>().ObjectType == GamePlay.PickableObjects.Enemy)
            {
                NestStatus.ins.MakeMateHappy(10);
                NestStatus.ins.addProgress(5);
                StartCoroutine(QuestManager.ins.UpdateExperience(25, 50));
                FoodCount++;
                PlayerPrefs.SetInt("FoodCount", FoodCount);
                Destroy(g, 20);
            }
            // Pickable objects must carry EnemyPickedCheck, since ObjectType is read below without
            // a null check. Every listed type adds 25 nest progress; the mate bonus goes from none
            // (Stick) through 15 (Flower) and 20 (Ring) to 25 (Necklace), and Fireworks or Enemy
            // get nothing here.
            if (g.tag == "Pickable")
            {
                if (g.GetComponentInChildren<UI_Enabler>())
                {
                    // Removes the first child hidden on pick, plus the UI_Enabler object.
                    Destroy(g.transform.GetChild(0).gameObject);
                    Destroy(g.GetComponentInChildren<UI_Enabler>().gameObject);
                }
                if (g.GetComponent<EnemyPickedCheck>().ObjectType == GamePlay.PickableObjects.Flower)
                {
                    NestStatus.ins.addProgress(25);
                    NestStatus.ins.MakeMateHappy(15);
                    StartCoroutine(QuestManager.ins.UpdateExperience(30, 75));
                }
                else if (g.GetComponent<EnemyPickedCheck>().ObjectType == GamePlay.PickableObjects.Stick)
                {
                    NestStatus.ins.addProgress(25);
                    StartCoroutine(QuestManager.ins.UpdateExperience(20, 50));
                }
                else if (g.GetComponent<EnemyPickedCheck>().ObjectType == GamePlay.PickableObjects.Ring)
                {
                    print("Ring");
                    NestStatus.ins.addProgress(25);
                    NestStatus.ins.MakeMateHappy(20);
                    StartCoroutine(QuestManager.ins.UpdateExperience(35, 75));
                }
                else if (g.GetComponent<EnemyPickedCheck>().ObjectType == GamePlay.PickableObjects.Necklace)
                {
                    NestStatus.ins.addProgress(25);
                    NestStatus.ins.MakeMateHappy(25);
                    StartCoroutine(QuestManager.ins.UpdateExperience(40, 100));
                }
            }
            #endregion
            // increase progress 
            foreach (int i in QuestStat.questSlot)
            {
                if (i > 0)
                {
                    // Delivery credits only FindAndBring quests, on top of any touch credit from
                    // OnTriggerEnter; particles spawn at the drop point rather than at the object.
                    if (QuestStat.questDataBase.GetComponent<QuestDataC>().questData[i].QuestType == QuestDataC.QuestType.FindAndBring)
                    {
                        if (i == 2 && g.gameObject.name.Contains("Flower"))
                        {
                            QuestStat.questProgress[i] += 1;
                            // particles
                            GameObject wp = Instantiate(QuestManager.ins.WinParticles, other.transform.position, Quaternion.identity);
                            Destroy(wp, 1.5f);
                        }
                        // As on touch, quest 5 takes the Necklace and quest 8 the Ring.
                        if (i == 5 && g.gameObject.name.Contains("Necklace"))
                        {
                            QuestStat.questProgress[i] += 1;
                            // particles
                            GameObject wp = Instantiate(QuestManager.ins.WinParticles, other.transform.position, Quaternion.identity);
                            Destroy(wp, 1.5f);
                        }
                        if (i == 8 && g.gameObject.name.Contains("Ring"))
                        {
                            QuestStat.questProgress[i] += 1;
                            // particles
                            GameObject wp = Instantiate(QuestManager.ins.WinParticles, other.transform.position, Quaternion.identity);
                            Destroy(wp, 1.5f);
                        }
                        if (i == 9 && g.gameObject.name.Contains("Herb"))
                        {
                            QuestStat.questProgress[i] += 1;
                            // particles
                            GameObject wp = Instantiate(QuestManager.ins.WinParticles, other.transform.position, Quaternion.identity);
                            Destroy(wp, 1.5f);
                        }
                        if (i == 11 && g.gameObject.name.Contains("Antique"))
                        {
                            QuestStat.questProgress[i] += 1;
                            // particles
                            GameObject wp = Instantiate(QuestManager.ins.WinParticles, other.transform.position, Quaternion.identity);
                            Destroy(wp, 1.5f);
                        }
                    }
                }
            }
            // hold controll
            StartCoroutine(hold());
        }

        // Drinking mirrors eating but needs no ground or camera swap, and fills at 0.3 per second,
        // so reaching 0.9 takes 0.9 / 0.3 = about 3 seconds.
        if (other.gameObject.tag == "Drink")
        {
            if (!Action)
            {
                drinkBtn.SetActive(true);
            }
            // D shares triger with E, so an eat in progress blocks a drink start and the other way
            // round.
            if (CF2Input.GetKeyDown(KeyCode.D) && !triger)
            {
                questManager.GameBtns.SetActive(false);
                triger = true;
                ActionBar.gameObject.SetActive(true);
                Action = true;
                GetComponent<Animator>().Play("Eat");

            }
            if (Action)
            {
                ActionBar.fillAmount += 0.3f * Time.deltaTime;
                // Completion adds 5 to drink status and passes 5 and 25 to UpdateExperience.
                if (ActionBar.fillAmount > 0.9f)
                {
                    PlayerStatus.ins.CurrentDrinkStatus += 5;
                    ActionBar.gameObject.SetActive(false);
                    drinkBtn.SetActive(false);
                    triger = false;
                    Action = false;
                    ActionBar.fillAmount = 0;
                    eat.SetActive(false);
                    StartCoroutine(QuestManager.ins.UpdateExperience(5, 25));
                    questManager.GameBtns.SetActive(true);
                }
            }

        }
    }
    private void OnTriggerExit(Collider other)
    {
        // Leaving a carcass cancels any running fill and starts the 1.5-second camera restore even
        // if no eat was running; that restore also shows the game buttons.
        if (other.gameObject.tag == "Dead")
        {
            eat.SetActive(false);
            ActionBar.gameObject.SetActive(false);
            pickBtn.SetActive(false);
            dropBtn.SetActive(false);
            // eat cam initial position
            EatCam.transform.localPosition = eatCamInitialPos.localPosition;
            EatCam.transform.localRotation = eatCamInitialPos.localRotation;
            // wait to revert cam position
            StartCoroutine(waitForCam());
            Action = false; triger = false; ActionBar.fillAmount = 0;
        }

        if (other.gameObject.tag == "Drink")
        {
            drinkBtn.SetActive(false);
            ActionBar.gameObject.SetActive(false);
            // Game buttons were hidden only if a drink had started, so they are restored only
            // then.
            if (Action) questManager.GameBtns.SetActive(true);
            Action = false; triger = false; ActionBar.fillAmount = 0;
        }

        if (other.gameObject.tag == "DropPoint")
        {
            // Clears the inside-a-drop-point marker, so F drops in place again.
            dropBtn.GetComponent<Animator>().enabled = false;
        }

        if (other.gameObject.tag == "Pickable")
        {
            pickBtn.SetActive(false);
        }
    }
    /// <summary>
    /// Keeps movement off for one second after a pick or drop, then re-enables both scripts and
    /// clears isGrounded and isFlying.
    /// </summary>
    IEnumerator hold()
    {
        yield return new WaitForSeconds(1);
        GetComponent<BaldEagleCharacterScript>().enabled = true;
        GetComponent<BaldEagleUserControllerScript>().enabled = true;
        GetComponent<BaldEagleCharacterScript>().isGrounded = false;
        GetComponent<BaldEagleCharacterScript>().isFlying = false;
    }
    /// <summary>
    /// The drop button comes back on the next Update if something is still carried.
    /// </summary>
    public void shutPanals()
    {
        eat.SetActive(false);
        pickBtn.SetActive(false);
        dropBtn.SetActive(false);
        questManager.mapPnl.SetActive(false);
        questManager.GameBtns.SetActive(false);
    }
    /// <summary>
    /// OnTriggerExit and a completed eat can both start this, so two can be pending at once, each
    /// doing the same reset.
    /// </summary>
    IEnumerator waitForCam()
    {
        yield return new WaitForSeconds(1.5f);
        EatCam.transform.localPosition = eatCamInitialPos.localPosition;
        EatCam.transform.localRotation = eatCamInitialPos.localRotation;
        EatCam.SetActive(false);
        mainCam.SetActive(true);
        questManager.GameBtns.SetActive(true);
    }
    /// <summary>
    /// val is only printed. While a special attack is active the character script is forced off;
    /// otherwise each call flips it, so calls must come in pairs to leave it as before.
    /// </summary>
    public void zoomInOut(bool val)
    {
        // toggle the character script
        print("val : " + val);
        if (GetComponent<PlayerSpecialAttack>().ActiveAttack)
        {
            GetComponent<BaldEagleCharacterScript>().enabled = false;
        }
        else
        {
            GetComponent<BaldEagleCharacterScript>().enabled = !GetComponent<BaldEagleCharacterScript>().enabled;
        }
    }
}
