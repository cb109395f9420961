/*
 * Advances one frame of a SubForm by branching on type_ to the input and state handling of that
 * screen: banners, shops and lists, equipment development, hatake result sequences, contests, name
 * entry and the carry-over save. Most branches read key pulses from canvas_ and soft labels from
 * apdat_. They change shared fields such as frame_, step_, page_, select_, value0_ to value2_,
 * ary1_ and ary2_, then Push a child, Pop this form or clear the stack. A child kept in dialog_ is
 * examined on a later call, where its result_ decides the next step. Branches that do not return
 * reach a shared soft label 3 close; otherwise the method returns true.
 */
namespace form
{
    public partial class SubForm : MyFormBase
    {
        /// <summary>
        /// The bool it yields is whatever Push or Pop returns when a branch stacks or closes a
        /// form. Branches that keep the form open return true, either directly or by reaching the
        /// end of the method.
        /// </summary>
        private bool Update2()
        {
            // Types 11, TYPE_NEW_HATAKE and 20 share one banner flow. frame_ counts up, and a key
            // pulse before frame 80 skips the wait. From frame 80 seb[8] is advanced and
            // IsPushSoftLabel(3, 1048576) closes the form. Types 11 and TYPE_NEW_HATAKE also close
            // as soon as dialog_ is non-null.
            if (type_ == 11)
            {
                if (dialog_ != null)
                {
                    // Nothing in this branch sets dialog_, so a non-null value here comes from
                    // elsewhere and ends this form on the next update.
                    return Pop();
                }
                // Incrementing modulo int.MaxValue keeps frame_ from overflowing to a negative
                // number: at int.MaxValue - 1 the next value is int.MaxValue % int.MaxValue = 0.
                frame_ = (frame_ + 1) % int.MaxValue;
                // Once frame_ is 80 or more the close press is accepted; below 80 only the skip
                // below can happen.
                if (frame_ >= 80)
                {
                    // seb[8] is advanced only in the interactive part, so its animation does not
                    // run during the 80-update wait.
                    apdat_.resCom_.seb[8].Frame();
                    if (apdat_.IsPushSoftLabel(3, 1048576))
                    {
                        return Pop();
                    }
                }
                else if (canvas_.CheckKeyPulse(1048576))
                {
                    // Setting frame_ to 80 instead of closing means the skip press cannot also
                    // close the form. The next update increments to 81 and enables the close
                    // check.
                    frame_ = 80;
                }
            }
            else if (type_ == TYPE_NEW_HATAKE)
            {
                // Same banner logic as type 11, including the early close when dialog_ is set.
                if (dialog_ != null)
                {
                    return Pop();
                }
                frame_ = (frame_ + 1) % int.MaxValue;
                if (frame_ >= 80)
                {
                    apdat_.resCom_.seb[8].Frame();
                    if (apdat_.IsPushSoftLabel(3, 1048576))
                    {
                        return Pop();
                    }
                }
                else if (canvas_.CheckKeyPulse(1048576))
                {
                    frame_ = 80;
                }
            }
            else if (type_ == 20)
            {
                // Type 20 is the same banner without the dialog_ test.
                frame_ = (frame_ + 1) % int.MaxValue;
                if (frame_ >= 80)
                {
                    apdat_.resCom_.seb[8].Frame();
                    if (apdat_.IsPushSoftLabel(3, 1048576))
                    {
                        return Pop();
                    }
                }
                else if (canvas_.CheckKeyPulse(1048576))
                {
                    frame_ = 80;
                }
            }
            else if (type_ == TYPE_ITEM_SHOP)
            {
                // The CheckAlreadyEvent and ExecEvent pairs used throughout start an event only
                // while CheckAlreadyEvent reports false for it. Here the TYPE_CORNER_LIST event is
                // started from the item shop.
                if (!apdat_.CheckAlreadyEvent(TYPE_CORNER_LIST))
                {
                    apdat_.ExecEvent(TYPE_CORNER_LIST, null, null);
                }
                frame_ = (frame_ + 1) % int.MaxValue;
                // seb[8] advances on every update here, with none of the banner wait.
                apdat_.resCom_.seb[8].Frame();
                // value4_ holds the previous update's touchScroll_. A change of more than 4
                // between two updates clears select_, so the next key pulse buys nothing. Example:
                // a change from 10 to 16 is 6 and drops the selection, while 10 to 13 keeps it.
                if (java.lang.JMath.Abs(value4_ - touchScroll_) > 4)
                {
                    // タッチした場所と移動先が異なるので選択はリセットしておく
                    select_ = -1;
                }
                // Updating value4_ every frame makes the test above a per-update delta, not a
                // total distance since the touch began.
                value4_ = touchScroll_;
                // A select_ of -1, meaning no row or a row dropped by scrolling, blocks the
                // purchase path entirely.
                if (select_ != -1 && canvas_.CheckKeyPulse(1048576))
                {
                    // value2_ of 1 is the after-purchase state set below when Buy returned no
                    // form. The next key pulse only clears it back to 0, so buying again needs one
                    // more pulse.
                    if (value2_ == 1)
                    {
                        value2_ = 0;
                    }
                    else
                    {
                        // ary1_ holds ItemData directly, indexed by select_.
                        data.ItemData item = (data.ItemData)ary1_.ElementAt(select_);
                        // 在庫の有無を確認
                        for (int i = 0; i < item.price_.Length; i++)
                        {
                            // Each price_ row carries an id in column 0, and GetPrice(i) gives the
                            // amount. Every row is checked before anything is taken, so a
                            // shortfall in any row returns a dialog with all counts untouched.
                            int num = item.price_[i][0];
                            if (apdat_.GetZaikoNum(num, true) < item.GetPrice(i))
                            {
                                return Push(MakeDialog(LT("写真が足りません。")));
                            }
                        }
                        // 購入限界数を確認
                        if (item.type_ == 0 && item.GetStock() >= item.haveMax_)
                        {
                            // The holding cap applies only when item.type_ is 0: a GetStock() at
                            // or above haveMax_ refuses the buy. Items of other types skip this
                            // check.
                            return Push(MakeDialog(LT("これ以上購入できません。")));
                        }
                        // 購入処理を実行
                        for (int i = 0; i < item.price_.Length; i++)
                        {
                            // Subtraction runs in a separate pass after all rows have passed.
                            // SubZaiko gets false as its third argument here, unlike the reserving
                            // calls with true in the equipment confirm screen.
                            int num = item.price_[i][0];
                            // 在庫数を減らす
                            apdat_.SubZaiko(num, item.GetPrice(i), false);
                        }
                        // アイテムを入手処理を実行する
                        dialog_ = item.Buy();
                        // SE
                        apdat_.PlaySe(TYPE_AISYOU_LIST);
                        // For type_ 1 items the sub forms are removed, frmGame_.Enlarge is called,
                        // and true is returned rather than Pop, because RemoveAllSubForms has
                        // already run at that point.
                        if (item.type_ == 1)
                        {
                            // 設置型の場合は、すぐに操作モードに移行
                            apdat_.RemoveAllSubForms();
                            apdat_.frmGame_.Enlarge();
                            return true;
                        }
                        // When Buy returned null, frame_ restarts at 0 and value2_ becomes 1. When
                        // it returned a form, that form stays in dialog_ and both fields are left
                        // alone.
                        if (dialog_ == null)
                        {
                            frame_ = 0;
                            value2_ = 1;
                        }
                    }
                }
                // Closing clears purchaseNew_ on every ItemData in ary1_ before Pop, so those
                // flags do not survive the visit.
                if (apdat_.IsPushSoftLabel(3))
                {
                    for (int i = 0; i < ary1_.Size(); i++)
                    {
                        data.ItemData item = (data.ItemData)ary1_.ElementAt(i);
                        item.purchaseNew_ = false;
                    }
                    return Pop();
                }
            }
            else if (type_ == 60)
            {
                // The TYPE_NEW_SOUBI event starts once from this shop. The scroll test and
                // selection reset below work as in the item shop.
                if (!apdat_.CheckAlreadyEvent(TYPE_NEW_SOUBI))
                {
                    apdat_.ExecEvent(TYPE_NEW_SOUBI, null, null);
                }
                frame_ = (frame_ + 1) % int.MaxValue;
                apdat_.resCom_.seb[8].Frame();
                if (java.lang.JMath.Abs(value4_ - touchScroll_) > 4)
                {
                    // タッチした場所と移動先が異なるので選択はリセットしておく
                    select_ = -1;
                }
                value4_ = touchScroll_;
                if (select_ != -1 && canvas_.CheckKeyPulse(1048576))
                {
                    // ary1_ here is a list of pages: page_ picks a Vector<ZissekiShopData> and
                    // select_ picks a row inside it.
                    java.util.Vector<data.ZissekiShopData> shopList = (java.util.Vector<data.ZissekiShopData>)ary1_.ElementAt(page_);
                    data.ZissekiShopData zissekiShop = shopList.ElementAt(select_);
                    // 購入条件を満たしているか確認
                    if (zissekiShop.kounyuuTermScript_.Length > 0 && !apdat_.CheckTermScript(zissekiShop.kounyuuTermScript_, null))
                    {
                        // A non-empty kounyuuTermScript_ that fails CheckTermScript runs event 145
                        // and keeps the form open with true. An empty script means there is no
                        // condition.
                        apdat_.ExecEvent(145, null, null);
                        return true;
                    }
                    // 在庫の有無を確認
                    for (int i = 0; i < zissekiShop.price_.Length; i++)
                    {
                        // Column 0 of each price_ row is an id. Id 4 is checked against GetMoney
                        // and any other id against GetZaikoNum(id, true). Example: if GetPrice
                        // gives 500 for a row with id 4 and 3 for a row with id 7, the buy needs
                        // money of at least 500 and GetZaikoNum(7, true) of at least 3.
                        int num = zissekiShop.price_[i][0];
                        int price = zissekiShop.GetPrice(i);
                        if (num == 4)
                        {
                            // お金の場合は所持金の有無を確認
                            if (apdat_.GetMoney() < price)
                            {
                                return Push(MakeDialog(LT("お金が足りません。")));
                            }
                        }
                        else if (apdat_.GetZaikoNum(num, true) < price)
                        {
                            return Push(MakeDialog(LT("写真が足りません。")));
                        }
                    }
                    // 購入処理を実行
                    for (int i = 0; i < zissekiShop.price_.Length; i++)
                    {
                        // The paying pass repeats the same split: SubMoney(price, 0) for id 4 and
                        // SubZaiko(id, price, false) for the rest. It runs only after every row
                        // passed the check loop.
                        int num = zissekiShop.price_[i][0];
                        int price = zissekiShop.GetPrice(i);
                        if (num == 4)
                        {
                            // お金を減らす
                            apdat_.SubMoney(price, 0);
                        }
                        else
                        {
                            // 在庫数を減らす
                            apdat_.SubZaiko(num, price, false);
                        }
                    }
                    // SE
                    apdat_.PlaySe(TYPE_AISYOU_LIST);
                    // アイテムを入手処理を実行する
                    zissekiShop.Buy();
                    // If Check(4) holds on the bought entry, the sub forms are cleared and true is
                    // returned instead of Pop.
                    if (zissekiShop.Check(4))
                    {
                        // 家具の場合は、すぐに操作モードに移行
                        apdat_.RemoveAllSubForms();
                        return true;
                    }
                    // When IsZissekiShopLevelUp reports true after Buy, UpdateZissekiShopList
                    // rebuilds the shop's contents. This branch has no close handling of its own;
                    // soft label 3 is caught at the end of the method.
                    if (zissekiShop.IsZissekiShopLevelUp())
                    {
                        UpdateZissekiShopList();
                    }
                }
            }
            else if (type_ == TYPE_RESIDENT_LIST)
            {
                // A returning child (the SubForm(12) pushed below) with result_ other than -1
                // gives an index into ary1_ to remove. The list dimensions and all scroll and
                // touch state are then rebuilt.
                if (dialog_ != null)
                {
                    if (dialog_.result_ != -1)
                    {
                        // result_ is used directly as the index for RemoveElementAt, so the child
                        // must return a position in this same ary1_, which it shares.
                        ary1_.RemoveElementAt(dialog_.result_);
                        numElements_ = ary1_.Size();
                        numMaxElements_ = numElements_;
                        numMaxViewW_ = 1;
                        // Visible rows are listViewH_ / 24 with integer division, so listViewH_
                        // 250 gives 10 rows and the partial row is dropped. listBoxHeight_ uses
                        // the same 24.
                        numMaxViewH_ = listViewH_ / 24;
                        listBoxHeight_ = 24;
                        space_ = 0;
                        scrollValue_ = 0;
                        // select_, scrollValue_ and the touch fields go back to 0, putting the
                        // cursor at the top of the shortened list.
                        select_ = 0;
                        touchScrollSpeed_ = 0f;
                        touchScrollDecimal_ = 0f;
                        touchDragDistance_ = 0f;
                        touchScroll_ = 0;
                    }
                    // dialog_ is cleared whether or not an entry was removed, so each child result
                    // is handled once.
                    dialog_ = null;
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // A non-zero value0_ jumps to the map. The stack is cleared, and StartCatch3
                    // gets the resident's home map chip, save_.ints[4], save_.ints[5] and a
                    // prepared SubForm(12). With value0_ 0 the detail form opens on top instead.
                    if (value0_ != 0)
                    {
                        apdat_.RemoveAllSubForms();
                        game.Human human1 = (game.Human)ary1_.ElementAt(select_);
                        SubForm sub = new SubForm(12);
                        sub.human_ = human1;
                        // The jump's detail form gets a fresh one-element list holding only this
                        // resident, so its paging keys stay on that resident: (0 - 1 + 1) % 1 and
                        // (0 + 1 + 1) % 1 are both 0.
                        sub.ary1_ = new java.util.Vector();
                        sub.ary1_.AddElement(human1);
                        apdat_.frmGame_.StartCatch3(human1.home_.GetMapChip(), apdat_.save_.ints[4], apdat_.save_.ints[5], sub, null);
                    }
                    else
                    {
                        // The detail form shares this ary1_ and starts at page_ = select_, so
                        // paging there walks the same residents. Keeping it in dialog_ lets the
                        // block above apply its result_.
                        dialog_ = new SubForm(12);
                        dialog_.human_ = (game.Human)ary1_.ElementAt(select_);
                        dialog_.ary1_ = ary1_;
                        dialog_.page_ = select_;
                        return Push(dialog_);
                    }
                }
                else if (apdat_.IsPushSoftLabel(TYPE_AISYOU_LIST))
                {
                    // page_ cycles through 0 to 4; from 4 the next press gives 5 % 5 = 0.
                    page_ = (page_ + 1) % 5;
                }
                else if (apdat_.IsPushSoftLabel(3))
                {
                    return Pop();
                }
            }
            else if (type_ == 24)
            {
                // chara_ is set by forms that open this one, as the TYPE_NEW_CUSTOMER branch does.
                // frame_ counts only while chara_ is set, and chara_ is dropped after 30 updates.
                if (chara_ != null)
                {
                    frame_ = frame_ + 1;
                    if (frame_ >= 30)
                    {
                        chara_ = null;
                    }
                }
                // oldPage lets ary2_ be refiltered only on the update where page_ changes, not on
                // every frame.
                int oldPage = page_;
                int max = 2;
                // max 2 makes value0_ toggle: (0 - 1 + 2) % 2 = 1 and (1 + 1 + 2) % 2 = 0. The
                // chain is else-if, so only one of value0_ or page_ changes per update.
                if (canvas_.CheckKeyPulse(131072))
                {
                    value0_ = (value0_ - 1 + max) % max;
                }
                else if (canvas_.CheckKeyPulse(524288))
                {
                    value0_ = (value0_ + 1 + max) % max;
                }
                else if (canvas_.CheckKeyRepeat(65536))
                {
                    // page_ wraps over ary1_.Size(): with 3 categories, 0 goes to 2 and 2 goes to
                    // 0. An empty ary1_ would make the modulo throw DivideByZeroException.
                    page_ = (page_ - 1 + ary1_.Size()) % ary1_.Size();
                }
                else if (canvas_.CheckKeyRepeat(262144))
                {
                    page_ = (page_ + 1 + ary1_.Size()) % ary1_.Size();
                }
                // 種類
                if (page_ != oldPage)
                {
                    // ary2_ is refilled with the characters that are non-null, pass Check(8) and
                    // have a category_ equal to the new page's id_.
                    data.CharaCategoryData categoryData = (data.CharaCategoryData)ary1_.ElementAt(page_);
                    ary2_.RemoveAllElements();
                    for (int j = 0; j < apdat_.characters_.Length; j++)
                    {
                        data.Character character = apdat_.characters_[j];
                        if (character == null)
                        {
                            continue;
                        }
                        if (!character.Check(8))
                        {
                            continue;
                        }
                        if (character.category_ != categoryData.id_)
                        {
                            continue;
                        }
                        // Entries with state_ 1 form a leading block ordered by sort_. A new one
                        // goes before the first such entry with a larger sort_, or before the
                        // first entry of another state, or at the end. Example: with ary2_ holding
                        // [state 1 sort 2, state 1 sort 5, other sort 1], a state 1 entry with
                        // sort_ 3 lands at index 1.
                        if (character.state_ == 1)
                        {
                            // クリア済み
                            bool findClear = false;
                            for (int i = 0; i < ary2_.Size(); i++)
                            {
                                data.Character character2 = (data.Character)ary2_.ElementAt(i);
                                if (character2.state_ == 1)
                                {
                                    if (character.sort_ < character2.sort_)
                                    {
                                        ary2_.InsertElementAt(character, i);
                                        findClear = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    ary2_.InsertElementAt(character, i);
                                    findClear = true;
                                    break;
                                }
                            }
                            if (!findClear)
                            {
                                ary2_.AddElement(character);
                            }
                        }
                        else
                        {
                            // クリア済み以外
                            bool findOther = false;
                            // Other entries skip the state 1 block and go before the first other
                            // entry with a larger sort_, or else to the end. Because the test is
                            // strict, equal sort_ values keep their scan order.
                            for (int i = 0; i < ary2_.Size(); i++)
                            {
                                data.Character character2 = (data.Character)ary2_.ElementAt(i);
                                if (character2.state_ == 1)
                                {
                                    continue;
                                }
                                if (character.sort_ < character2.sort_)
                                {
                                    ary2_.InsertElementAt(character, i);
                                    findOther = true;
                                    break;
                                }
                            }
                            if (!findOther)
                            {
                                ary2_.AddElement(character);
                            }
                        }
                    }
                    // Only the element counts are refreshed here; select_ and the scroll fields
                    // keep their values from the previous page.
                    numElements_ = ary2_.Size();
                    numMaxElements_ = numElements_;
                    numMaxViewW_ = 1;
                }
                // Closing clears new_ for every non-null character with state_ 1 that passes
                // Check(8), across all categories rather than only the one shown.
                if (apdat_.IsPushSoftLabel(3))
                {
                    for (int i = 0; i < apdat_.characters_.Length; i++)
                    {
                        if (apdat_.characters_[i] == null)
                        {
                            continue;
                        }
                        if (apdat_.characters_[i].state_ != 1)
                        {
                            continue;
                        }
                        if (!apdat_.characters_[i].Check(8))
                        {
                            continue;
                        }
                        if (apdat_.characters_[i].new_)
                        {
                            apdat_.characters_[i].new_ = false;
                        }
                    }
                    return Pop();
                }
            }
            else if (type_ == TYPE_CHARA_CATEGORY_LIST)
            {
                // A key pulse clears the stack, then pushes a SubForm(24) whose value1_ is the
                // chosen category's id_, and returns the Push result.
                if (canvas_.CheckKeyPulse(1048576))
                {
                    apdat_.RemoveAllSubForms();
                    data.CharaCategoryData category = (data.CharaCategoryData)ary1_.ElementAt(select_);
                    SubForm sub = new SubForm(24);
                    sub.value1_ = category.id_;
                    return Push(sub);
                }
                if (apdat_.IsPushSoftLabel(3))
                {
                    // Closing clears new_ flags the same way as the type 24 close.
                    for (int i = 0; i < apdat_.characters_.Length; i++)
                    {
                        if (apdat_.characters_[i] == null)
                        {
                            continue;
                        }
                        if (apdat_.characters_[i].state_ != 1)
                        {
                            continue;
                        }
                        if (!apdat_.characters_[i].Check(8))
                        {
                            continue;
                        }
                        if (apdat_.characters_[i].new_)
                        {
                            apdat_.characters_[i].new_ = false;
                        }
                    }
                    return Pop();
                }
            }
            else if (type_ == TYPE_AISYOU_LIST)
            {
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // The detail form gets the list index select_ in value1_, not an id.
                    SubForm sub = new SubForm(TYPE_AISYOU_DETAIL_LIST);
                    sub.value1_ = select_;
                    return Push(sub);
                }
                if (apdat_.IsPushSoftLabel(3))
                {
                    // Closing either list clears new_ on every CombinationData in its ary1_.
                    for (int i = 0; i < ary1_.Size(); i++)
                    {
                        data.CombinationData combination = (data.CombinationData)ary1_.ElementAt(i);
                        combination.new_ = false;
                    }
                    return Pop();
                }
            }
            else if (type_ == TYPE_AISYOU_DETAIL_LIST)
            {
                frame_ = (frame_ + 1) % int.MaxValue;
                if (apdat_.IsPushSoftLabel(3))
                {
                    for (int i = 0; i < ary1_.Size(); i++)
                    {
                        data.CombinationData combination = (data.CombinationData)ary1_.ElementAt(i);
                        combination.new_ = false;
                    }
                    return Pop();
                }
            }
            else if (type_ == 14)
            {
                frame_ = (frame_ + 1) % int.MaxValue;
                // Paging moves page_ over ary1_. The soft label checks run only on updates with no
                // paging key held.
                if (canvas_.CheckKeyRepeat(65536))
                {
                    page_ = (page_ - 1 + ary1_.Size()) % ary1_.Size();
                }
                else if (canvas_.CheckKeyRepeat(262144))
                {
                    page_ = (page_ + 1 + ary1_.Size()) % ary1_.Size();
                }
                else
                {
                    if (apdat_.IsPushSoftLabel(1, 1048576))
                    {
                        // select_ 100 hires the candidate on page_. Any other select_ pops with no
                        // change and leaves result_ as it is.
                        if (select_ == 100)
                        {
                            // list1_[page_] is the amount compared with GetMoney for the candidate
                            // shown on that page.
                            if (apdat_.GetMoney() < list1_[page_])
                            {
                                return Push(MakeDialog(LT("お金が足りません。")));
                            }
                            // The hire seats the Human in mapchip_'s building through SetResident
                            // and resets buildWait_ from the building model's GetBuildWait. It
                            // moves the Human from apdat_.employHuman_ into apdat_.humans_ and
                            // places it at a random gate of its map.
                            game.Human human = (game.Human)ary1_.ElementAt(page_);
                            game.Building building = mapchip_.GetBuilding();
                            // human.map_ must be set first, because AddMapHistory and
                            // GetRandomGate are both called on it.
                            human.map_ = mapchip_.map_;
                            building.SetResident(human);
                            building.buildWait_ = building.GetModel().GetBuildWait();
                            // StringUtil.Replace fills the <0> slot with the Human's name for the
                            // history line.
                            string history = bririlin.unity.util.StringUtil.Replace(LT("<0>さんを雇用しました!"), human.GetName());
                            human.map_.AddMapHistory(history, human, -1, 0);
                            // GetRandomGate returns a pair that is used as the two coordinates for
                            // Appear.
                            int[] gate = human.map_.GetRandomGate(true);
                            human.Appear(gate[0], gate[1]);
                            apdat_.humans_.AddElement(human);
                            apdat_.employHuman_.RemoveElement(human);
                            // BitUtil.Off clears flag bits 4194304 and 1048576; all other bits of
                            // flag_ are kept.
                            human.flag_ = bririlin.unity.util.BitUtil.Off(human.flag_, 4194304);
                            human.flag_ = bririlin.unity.util.BitUtil.Off(human.flag_, 1048576);
                            // Event 59 receives the hired Human's id, and event 156 starts once.
                            apdat_.ExecEvent(59, null, new int[] { human.id_ });
                            if (!apdat_.CheckAlreadyEvent(156))
                            {
                                apdat_.ExecEvent(156, null, null);
                            }
                        }
                        return Pop();
                    }
                    if (apdat_.IsPushSoftLabel(3))
                    {
                        // result_ -1 marks a cancel for the parent, while the hire path pops
                        // without touching result_.
                        result_ = -1;
                        return Pop();
                    }
                }
            }
            else if (type_ == 12)
            {
                // Children opened from here go into dialog_: TYPE_SOUBI_HENKOU, 52 (rank-up) and
                // TYPE_RESIDENT_MENU. Any of them returning result_ other than -1 closes this form
                // too. Otherwise dialog_ is cleared and the screen carries on.
                if (dialog_ != null)
                {
                    if (dialog_.type_ == TYPE_SOUBI_HENKOU)
                    {
                        if (dialog_.result_ != -1)
                        {
                            return Pop();
                        }
                    }
                    else if (dialog_.type_ == 52)
                    {
                        if (dialog_.result_ != -1)
                        {
                            return Pop();
                        }
                    }
                    else if (dialog_.type_ == TYPE_RESIDENT_MENU && dialog_.result_ != -1)
                    {
                        return Pop();
                    }
                    dialog_ = null;
                }
                // Event 134 starts once after event 37 has run, and event 42 starts once after the
                // TYPE_SOUBI_KAIHATSU event has run.
                if (apdat_.CheckAlreadyEvent(37) && !apdat_.CheckAlreadyEvent(134))
                {
                    apdat_.ExecEvent(134, null, null);
                }
                if (apdat_.CheckAlreadyEvent(TYPE_SOUBI_KAIHATSU) && !apdat_.CheckAlreadyEvent(42))
                {
                    apdat_.ExecEvent(42, null, null);
                }
                frame_ = (frame_ + 1) % int.MaxValue;
                // value0_ toggles between 0 and 1 as in type 24. This if is separate from the
                // paging chain below, so a toggle and a page change can happen in the same update.
                int max = 2;
                if (canvas_.CheckKeyPulse(131072))
                {
                    value0_ = (value0_ - 1 + max) % max;
                }
                else if (canvas_.CheckKeyPulse(524288))
                {
                    value0_ = (value0_ + 1 + max) % max;
                }
                if (canvas_.CheckKeyRepeat(65536))
                {
                    // Paging also replaces human_ from ary1_, so every action below works on the
                    // resident now shown. ary1_ must therefore hold Human objects.
                    page_ = (page_ - 1 + ary1_.Size()) % ary1_.Size();
                    human_ = (game.Human)ary1_.ElementAt(page_);
                }
                else if (canvas_.CheckKeyRepeat(262144))
                {
                    page_ = (page_ + 1 + ary1_.Size()) % ary1_.Size();
                    human_ = (game.Human)ary1_.ElementAt(page_);
                }
                else if (canvas_.CheckKeyPulse(1048576))
                {
                    if (select_ == 100)
                    {
                        // select_ 100 opens the equipment change form. It is refused while this
                        // human's soubi_kaihtasu_id_ is not -1 or while it is the human of
                        // apdat_.rankup_.
                        if (human_.soubi_kaihtasu_id_ != -1)
                        {
                            string message = LT("他の装備を作成中のため\n実行できません。");
                            return Push(MakeDialog(message));
                        }
                        if (apdat_.rankup_ != null && apdat_.rankup_.human_ == human_)
                        {
                            string message = LT("職業のランクアップに\n挑戦中のため実行できません。");
                            return Push(MakeDialog(message));
                        }
                        dialog_ = new SubForm(TYPE_SOUBI_HENKOU);
                        dialog_.human_ = human_;
                        return Push(dialog_);
                    }
                    if (select_ == 101)
                    {
                        // select_ 101 opens the rank-up form (52). Any existing apdat_.rankup_
                        // blocks it, whether for this or another human, and the message names that
                        // rank-up's human through StringUtil.Replace.
                        if (apdat_.rankup_ != null)
                        {
                            string message = bririlin.unity.util.StringUtil.Replace(LT("<0>さんが\n挑戦中のため実行できません。"), apdat_.rankup_.human_.GetName());
                            return Push(MakeDialog(message));
                        }
                        // A human whose soubi_kaihtasu_id_ is not -1 cannot start a rank-up
                        // either.
                        if (human_.soubi_kaihtasu_id_ != -1)
                        {
                            string message = LT("装備の開発中のため\n職業のランクアップに\n挑戦できません。");
                            return Push(MakeDialog(message));
                        }
                        dialog_ = new SubForm(52);
                        dialog_.human_ = human_;
                        return Push(dialog_);
                    }
                }
                else if (apdat_.IsPushSoftLabel(TYPE_BUILD_INFO2))
                {
                    // Soft label TYPE_BUILD_INFO2 clears the stack, calls frmGame_.StartCatch for
                    // this human and returns true.
                    apdat_.RemoveAllSubForms();
                    apdat_.frmGame_.StartCatch(human_, false);
                    return true;
                }
                // menuCommand_ is read and reset to -1 before acting, so a command set outside
                // this method is handled on exactly one update. A value of -1 means no command.
                int command = menuCommand_;
                menuCommand_ = -1;
                if (command == TYPE_SOUBI_HENKOU)
                {
                    // The TYPE_SOUBI_HENKOU command opens TYPE_HUKUSOU_MENU without storing it in
                    // dialog_, so its result is not read back here.
                    SubForm sub = new SubForm(TYPE_HUKUSOU_MENU);
                    sub.human_ = human_;
                    return Push(sub);
                }
                if (command == 32)
                {
                    // Command 32 opens TYPE_RESIDENT_MENU into dialog_, unless this human is the
                    // one in apdat_.rankup_.
                    if (apdat_.rankup_ != null && apdat_.rankup_.human_ == human_)
                    {
                        return Push(MakeDialog(LT("職業のランクアップに\n挑戦中は実行できません。")));
                    }
                    dialog_ = new SubForm(TYPE_RESIDENT_MENU);
                    dialog_.human_ = human_;
                    return Push(dialog_);
                }
            }
            else if (type_ == 69)
            {
                // A key pulse closes this form unless the rank-up check refuses. With select_ 100
                // it first swaps homes: human_ moves into mapchip_'s building, and that building's
                // resident (other, possibly null) moves into human_'s old home.
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (select_ == 100)
                    {
                        game.Human other = mapchip_.GetBuilding().resident_;
                        game.Building oldHome = human_.home_;
                        if (apdat_.rankup_ != null)
                        {
                            // The swap is refused when either resident is the one taking part in
                            // apdat_.rankup_.
                            if (apdat_.rankup_.human_ == other || apdat_.rankup_.human_ == human_)
                            {
                                return Push(MakeDialog(LT("職業のランクアップに\n挑戦中は実行できません。")));
                            }
                        }
                        // A resident whose visit_ is its own home has its queue, visit and script
                        // cleared and its state set to 0. Residents visiting elsewhere keep their
                        // plans.
                        if (other != null && other.visit_ == other.home_)
                        {
                            other.ClearQueue();
                            other.ClearVisit();
                            other.ClearScript();
                            other.ChangeState(0);
                        }
                        if (human_.visit_ == human_.home_)
                        {
                            human_.ClearQueue();
                            human_.ClearVisit();
                            human_.ClearScript();
                            human_.ChangeState(0);
                        }
                        // Order matters here. oldHome was saved before human_.home_ changed, so
                        // other can be placed in it afterwards. The old home's resident_ is
                        // cleared first, so it does not keep pointing at human_ when other is
                        // null.
                        human_.home_.resident_ = null;
                        human_.home_ = mapchip_.GetBuilding();
                        mapchip_.GetBuilding().resident_ = human_;
                        // When the building's model differs from the job's chip_, buildWait_ is
                        // reset from apdat_.chipModels_[chip_].GetBuildWait() before SetModelId. A
                        // building already showing that model keeps its current wait.
                        if (human_.home_.GetModelId() != human_.GetJobData().chip_)
                        {
                            human_.home_.buildWait_ = apdat_.chipModels_[human_.GetJobData().chip_].GetBuildWait();
                        }
                        human_.home_.SetModelId(human_.GetJobData().chip_);
                        // When other is null, oldHome keeps a null resident_ and is left empty.
                        if (other != null)
                        {
                            other.home_ = oldHome;
                            oldHome.resident_ = other;
                            if (other.home_.GetModelId() != other.GetJobData().chip_)
                            {
                                other.home_.buildWait_ = apdat_.chipModels_[other.GetJobData().chip_].GetBuildWait();
                            }
                            other.home_.SetModelId(other.GetJobData().chip_);
                        }
                    }
                    return Pop();
                }
            }
            else if (type_ == 52)
            {
                // Paging works as in type 12 and replaces human_, so the cost below follows the
                // current page.
                if (canvas_.CheckKeyRepeat(65536))
                {
                    page_ = (page_ - 1 + ary1_.Size()) % ary1_.Size();
                    human_ = (game.Human)ary1_.ElementAt(page_);
                }
                else if (canvas_.CheckKeyRepeat(262144))
                {
                    page_ = (page_ + 1 + ary1_.Size()) % ary1_.Size();
                    human_ = (game.Human)ary1_.ElementAt(page_);
                }
                else if (canvas_.CheckKeyPulse(1048576))
                {
                    if (select_ == 100)
                    {
                        // cost_ is indexed by the current jobRank_, so rank 2 costs cost_[2].
                        // Money is checked and taken with SubMoney(cost, 0), then ToRankup is
                        // called. result_ = 1 makes the type 12 parent close too.
                        data.JobData jobData = human_.GetJobData();
                        if (apdat_.GetMoney() < jobData.cost_[human_.jobRank_])
                        {
                            return Push(MakeDialog(LT("お金が足りません。")));
                        }
                        apdat_.SubMoney(jobData.cost_[human_.jobRank_], 0);
                        human_.ToRankup();
                        result_ = 1;
                        // The TYPE_NEW_HATAKE event starts once. TYPE_MANZOKU_LEVEL_UP runs on
                        // every rank-up with the human's id.
                        if (!apdat_.CheckAlreadyEvent(TYPE_NEW_HATAKE))
                        {
                            apdat_.ExecEvent(TYPE_NEW_HATAKE, null, null);
                        }
                        apdat_.ExecEvent(TYPE_MANZOKU_LEVEL_UP, null, new int[] { human_.id_ });
                        return Pop();
                    }
                    if (select_ == 101)
                    {
                        // select_ 101 closes without setting result_.
                        return Pop();
                    }
                }
            }
            else if (type_ == TYPE_SOUBI_HENKOU)
            {
                // A TYPE_SOUBI_LIST child returning result_ other than -1 passes it up and closes
                // this form. Through this chain a finished development closes the lists and then
                // the type 12 form.
                if (dialog_ != null)
                {
                    if (dialog_.result_ != -1)
                    {
                        result_ = dialog_.result_;
                        return Pop();
                    }
                    dialog_ = null;
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (select_ == 0)
                    {
                        // select_ 0 and 1 open the list with page_ 0 or 1. That list compares
                        // page_ with equipData_.type_ when it clears new_ flags.
                        dialog_ = new SubForm(TYPE_SOUBI_LIST);
                        dialog_.page_ = 0;
                        dialog_.human_ = human_;
                        return Push(dialog_);
                    }
                    if (select_ == 1)
                    {
                        dialog_ = new SubForm(TYPE_SOUBI_LIST);
                        dialog_.page_ = 1;
                        dialog_.human_ = human_;
                        return Push(dialog_);
                    }
                    if (select_ == 100)
                    {
                        return Pop();
                    }
                }
            }
            else if (type_ == TYPE_SOUBI_LIST)
            {
                // close defers Pop until after input, so a result from the confirm child and a
                // soft label 3 close share the new_ clearing below.
                bool close = false;
                if (dialog_ != null)
                {
                    if (dialog_.result_ != -1)
                    {
                        result_ = dialog_.result_;
                        close = true;
                    }
                    dialog_ = null;
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    data.EquipData equipData = (data.EquipData)ary1_.ElementAt(select_);
                    // Equipment whose jobRank_ is above human_.jobRank_ is refused; an equal rank
                    // is enough.
                    if (human_.jobRank_ < equipData.jobRank_)
                    {
                        return Push(MakeDialog(LT("職業のランクが足りません。\nランクアップに挑戦しましょう。")));
                    }
                    // The confirm child gets the equipment id in value1_, the human, this list and
                    // the row index in page_, so it can page through the same list.
                    dialog_ = new SubForm(TYPE_SOUBI_KAIHATSU_CONFIRM);
                    dialog_.value1_ = equipData.id_;
                    dialog_.human_ = human_;
                    dialog_.ary1_ = ary1_;
                    dialog_.page_ = select_;
                    return Push(dialog_);
                }
                if (apdat_.IsPushSoftLabel(TYPE_AISYOU_LIST))
                {
                    // value0_ toggles between 0 and 1.
                    value0_ = (value0_ + 1) % 2;
                }
                else if (apdat_.IsPushSoftLabel(3))
                {
                    close = true;
                }
                if (close)
                {
                    // new_ is cleared only for equipData_ entries with state_ 1 and a type_ equal
                    // to page_, which is the kind this list showed.
                    for (int i = 0; i < apdat_.equipData_.Length; i++)
                    {
                        if (apdat_.equipData_[i] == null)
                        {
                            continue;
                        }
                        if (apdat_.equipData_[i].state_ != 1)
                        {
                            continue;
                        }
                        if (apdat_.equipData_[i].type_ != page_)
                        {
                            continue;
                        }
                        if (apdat_.equipData_[i].new_)
                        {
                            apdat_.equipData_[i].new_ = false;
                        }
                    }
                    return Pop();
                }
            }
            else if (type_ == TYPE_SOUBI_KAIHATSU_CONFIRM)
            {
                // Event TYPE_SOUBI_HENKOU starts once after event 134 has run.
                if (apdat_.CheckAlreadyEvent(134) && !apdat_.CheckAlreadyEvent(TYPE_SOUBI_HENKOU))
                {
                    apdat_.ExecEvent(TYPE_SOUBI_HENKOU, null, null);
                }
                if (dialog_ != null)
                {
                    // A type 64 picker returning result_ other than -1 fills slot select_ - 10, so
                    // select_ 10 to 12 maps to slots 0 to 2. An id already in the slot is rolled
                    // back first. The slot then takes the picker's value0_ as id and result_ as
                    // amount, reserved through SubZaiko with true.
                    if (dialog_.result_ != -1 && dialog_.type_ == 64)
                    {
                        if (select_ >= 10 && select_ <= 12)
                        {
                            // Example: select_ 11 writes qlist1_[1].
                            int slot = select_ - 10;
                            if (qlist1_[slot][0] != -1)
                            {
                                apdat_.RollbackZaiko(qlist1_[slot][0]);
                            }
                            qlist1_[slot][0] = dialog_.value0_;
                            qlist1_[slot][1] = dialog_.result_;
                            apdat_.SubZaiko(qlist1_[slot][0], qlist1_[slot][1], true);
                        }
                    }
                    dialog_ = null;
                }
                // On a page change value1_ takes the new equipment's id and every reservation is
                // rolled back. All qlist1_ slots reset to -1, and the new recipe's rows are
                // reserved where enough is on hand.
                int oldPage = page_;
                if (canvas_.CheckKeyRepeat(65536))
                {
                    page_ = (page_ - 1 + ary1_.Size()) % ary1_.Size();
                }
                else if (canvas_.CheckKeyRepeat(262144))
                {
                    page_ = (page_ + 1 + ary1_.Size()) % ary1_.Size();
                }
                if (oldPage != page_)
                {
                    data.EquipData selected = (data.EquipData)ary1_.ElementAt(page_);
                    value1_ = selected.id_;
                    apdat_.RollbackZaiko();
                    for (int i = 0; i < qlist1_.Length; i++)
                    {
                        qlist1_[i][0] = -1;
                        qlist1_[i][1] = -1;
                    }
                    data.EquipData equipData = apdat_.equipData_[value1_];
                    for (int i = 0; i < equipData.zairyou_.Length; i++)
                    {
                        // zairyou_ rows are [id, amount]. A row is reserved with SubZaiko(...,
                        // true) only when GetZaikoNum(id, true) covers the amount, so short rows
                        // stay unreserved.
                        int num = apdat_.GetZaikoNum(equipData.zairyou_[i][0], true);
                        if (num >= equipData.zairyou_[i][1])
                        {
                            apdat_.SubZaiko(equipData.zairyou_[i][0], equipData.zairyou_[i][1], true);
                        }
                    }
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // A pulse first checks every recipe row with GetZaikoNum(id, false). Any
                    // shortfall shows a dialog before the select_ cases run.
                    data.EquipData equipData = apdat_.equipData_[value1_];
                    for (int i = 0; i < equipData.zairyou_.Length; i++)
                    {
                        int num = apdat_.GetZaikoNum(equipData.zairyou_[i][0], false);
                        if (num < equipData.zairyou_[i][1])
                        {
                            return Push(MakeDialog(LT("必要な写真が不足しています。")));
                        }
                    }
                    if (select_ >= 10 && select_ <= 12)
                    {
                        // select_ 10 to 12 calls RollbackZaiko() with no argument, reserves the
                        // recipe rows again and opens the type 64 picker into dialog_. The chosen
                        // slot is filled by the block at the top when the picker returns.
                        apdat_.RollbackZaiko();
                        for (int i = 0; i < equipData.zairyou_.Length; i++)
                        {
                            int num = apdat_.GetZaikoNum(equipData.zairyou_[i][0], true);
                            if (num >= equipData.zairyou_[i][1])
                            {
                                apdat_.SubZaiko(equipData.zairyou_[i][0], equipData.zairyou_[i][1], true);
                            }
                        }
                        dialog_ = new SubForm(64);
                        return Push(dialog_);
                    }
                    if (select_ == 100)
                    {
                        // select_ 100 commits. CommitZaiko runs for indices 0 to 3, and
                        // ToSoubiKaihtasu receives the id and the qlist1_ slots. result_ = value1_
                        // is then passed up through TYPE_SOUBI_LIST and TYPE_SOUBI_HENKOU, which
                        // close on any result_ other than -1.
                        for (int i = 0; i < 4; i++)
                        {
                            apdat_.CommitZaiko(i);
                        }
                        human_.ToSoubiKaihtasu(value1_, qlist1_);
                        result_ = value1_;
                        // The first development starts the TYPE_SOUBI_LIST event once; later ones
                        // run event 170 with the human's id.
                        if (!apdat_.CheckAlreadyEvent(TYPE_SOUBI_LIST))
                        {
                            apdat_.ExecEvent(TYPE_SOUBI_LIST, null, null);
                        }
                        else
                        {
                            apdat_.ExecEvent(170, null, new int[] { human_.id_ });
                        }
                        equipData.new_ = false;
                        return Pop();
                    }
                    // Any other select_ rolls back all reservations and pops, as soft label 3 does
                    // below.
                    apdat_.RollbackZaiko();
                    return Pop();
                }
                if (apdat_.IsPushSoftLabel(3))
                {
                    apdat_.RollbackZaiko();
                    return Pop();
                }
            }
            else if (type_ == TYPE_SOUBI_KAIHATSU)
            {
                // value1_ indexes apdat_.equipData_ for the item being finished. The static fields
                // on EquipData (sKanseiEffFrame, sKanseiEffZairyou, sKanseiValue,
                // sKanseiEffBonusData) carry the animation and rolled values between updates. The
                // Equip built at the end reads them.
                data.EquipData equipData = apdat_.equipData_[value1_];
                frame_ = (frame_ + 1) % int.MaxValue;
                // frame2_ starts counting only from step 3.
                if (step_ >= 3)
                {
                    frame2_ = (frame2_ + 1) % int.MaxValue;
                }
                apdat_.resCom_.seb[8].Frame();
                for (int i = 0; i < data.EquipData.sKanseiEffFrame.Length; i++)
                {
                    // Each per-parameter flash counter counts down to 0 and stays there.
                    if (data.EquipData.sKanseiEffFrame[i] > 0)
                    {
                        data.EquipData.sKanseiEffFrame[i]--;
                    }
                }
                // Walking backwards lets RemoveElementAt drop a finished entry without skipping
                // the next. Each entry is [material id, progress, delay, row index, unit index]:
                // the delay counts down first, then progress counts up, and the entry is removed
                // at 20.
                for (int i = data.EquipData.sKanseiEffZairyou.Size() - 1; i >= 0; i--)
                {
                    int[] effect = data.EquipData.sKanseiEffZairyou.ElementAt(i);
                    if (effect[2] > 0)
                    {
                        effect[2]--;
                    }
                    else
                    {
                        effect[1]++;
                        // At progress 10 a unit rolls for a bonus. The first unit of a row
                        // (effect[4] 0) always gets one. Other units need Random(100) below 10
                        // when the row index is under zairyou_.Length, or below 35 otherwise.
                        if (effect[1] == 10)
                        {
                            bool bonus = false;
                            if (effect[4] == 0)
                            {
                                bonus = true;
                            }
                            else if (effect[3] < equipData.zairyou_.Length)
                            {
                                if (main.AppData.Random(100) < 10)
                                {
                                    bonus = true;
                                }
                            }
                            else if (main.AppData.Random(100) < 35)
                            {
                                bonus = true;
                            }
                            if (bonus)
                            {
                                // Random(2) chooses the parameter: GetParamIndex0 by default, or
                                // GetParamIndex1 when it gives 1.
                                int which = main.AppData.Random(2);
                                int paramIndex = equipData.GetParamIndex0();
                                if (which == 1)
                                {
                                    paramIndex = equipData.GetParamIndex1();
                                }
                                int add = 1;
                                // add starts at 1 and is cut to the room left under GetParamLimit.
                                // A limit of 50 with sKanseiValue already at 50 gives add 0, so
                                // nothing is recorded because of the add > 0 test.
                                if (add + data.EquipData.sKanseiValue[paramIndex] > equipData.GetParamLimit(paramIndex))
                                {
                                    add = equipData.GetParamLimit(paramIndex) - data.EquipData.sKanseiValue[paramIndex];
                                }
                                if (add > 0)
                                {
                                    // A bonus flashes that parameter for 4 updates and raises
                                    // sKanseiValue. It also queues [age 0, param, add] in
                                    // sKanseiEffBonusData, which ages below and is dropped at 30.
                                    data.EquipData.sKanseiEffFrame[paramIndex] = 4;
                                    data.EquipData.sKanseiValue[paramIndex] += add;
                                    int[] bonusData = new int[] { 0, paramIndex, add };
                                    data.EquipData.sKanseiEffBonusData.AddElement(bonusData);
                                }
                            }
                        }
                        if (effect[1] >= 20)
                        {
                            data.EquipData.sKanseiEffZairyou.RemoveElementAt(i);
                        }
                    }
                }
                for (int i = data.EquipData.sKanseiEffBonusData.Size() - 1; i >= 0; i--)
                {
                    int[] bonusData = data.EquipData.sKanseiEffBonusData.ElementAt(i);
                    bonusData[0]++;
                    if (bonusData[0] >= 30)
                    {
                        data.EquipData.sKanseiEffBonusData.RemoveElementAt(i);
                    }
                }
                // Step 0 waits 20 updates, then step 1 starts at frame_ 0 with sound 3.
                if (step_ == 0 && frame_ >= 20)
                {
                    step_ = 1;
                    frame_ = 0;
                    apdat_.PlaySe(3);
                }
                if (step_ == 1)
                {
                    // ary1_ rows here are [material id, count]. Row i starts after the rows before
                    // it, each taking count * 2 + TYPE_SOUBI_KAIHATSU_CONFIRM updates.
                    // TYPE_SOUBI_KAIHATSU_CONFIRM is used here as a plain number of updates.
                    int endFrame = 0;
                    for (int i = 0; i < ary1_.Size(); i++)
                    {
                        int[] zairyou = (int[])ary1_.ElementAt(i);
                        data.HatakeData hatakeData = apdat_.hatakeData_[zairyou[0]];
                        int startFrame = 0;
                        for (int j = 0; j < i; j++)
                        {
                            int[] before = (int[])ary1_.ElementAt(j);
                            startFrame += before[1] * 2;
                            startFrame += TYPE_SOUBI_KAIHATSU_CONFIRM;
                        }
                        // Units are queued only when frame_ is 0. Step 0 resets frame_ to 0 in the
                        // same update that enters step 1, after the increment at the top, so this
                        // runs once; the next update sees frame_ 1.
                        if (frame_ == 0)
                        {
                            for (int j = 0; j < zairyou[1]; j++)
                            {
                                // Unit j of a row gets delay startFrame + j * 2, so the units of a
                                // row enter 2 updates apart.
                                data.EquipData.sKanseiEffZairyou.AddElement(new int[] { zairyou[0], 0, startFrame + j * 2, i, j });
                            }
                        }
                        // endFrame keeps the last row's start + count * 2 + 20, and step 2 begins
                        // 20 updates after it. Example: a single row of count 5 gives endFrame 0 +
                        // 10 + 20 = 30, so step 2 starts at frame_ 50. An empty ary1_ gives step 2
                        // at frame_ 20.
                        endFrame = startFrame + zairyou[1] * 2 + 20;
                    }
                    if (frame_ >= endFrame + 20)
                    {
                        step_ = 2;
                        frame_ = 0;
                        // jingle_ is set to TYPE_HATAKE_LEVEL_UP when the result step begins.
                        jingle_ = TYPE_HATAKE_LEVEL_UP;
                    }
                }
                bool finish = false;
                if (step_ == 2)
                {
                    // In step 2 a pulse moves on: below level 5 to step 3, where frame2_ counts,
                    // and at level 5 straight to the finish.
                    if (canvas_.CheckKeyPulse(1048576))
                    {
                        if (equipData.level_ < 5)
                        {
                            step_ = 3;
                        }
                        else
                        {
                            finish = true;
                        }
                    }
                }
                else if (step_ == 3)
                {
                    if (canvas_.CheckKeyPulse(1048576))
                    {
                        // In step 3 a pulse at frame2_ 60 or less jumps it to 60, and a later
                        // pulse goes to step 4. A pulse in step 4 finishes.
                        if (frame2_ <= 60)
                        {
                            frame2_ = 60;
                        }
                        else
                        {
                            step_ = 4;
                        }
                    }
                }
                else if (step_ == 4 && canvas_.CheckKeyPulse(1048576))
                {
                    finish = true;
                }
                if (finish)
                {
                    // save_.ints[TYPE_JOB_RANKUP] counts finished developments through ClampMax,
                    // with int.MaxValue as the ceiling.
                    apdat_.save_.ints[TYPE_JOB_RANKUP] = main.AppData.ClampMax(apdat_.save_.ints[TYPE_JOB_RANKUP] + 1, int.MaxValue);
                    if (equipData.level_ < 5)
                    {
                        // Below level 5, num_ grows by one. When GetRestNumLevel then reports 0,
                        // level_ rises by one, capped at 5.
                        equipData.num_++;
                        if (equipData.GetRestNumLevel() == 0)
                        {
                            equipData.level_ = main.AppData.ClampMax(equipData.level_ + 1, 5);
                        }
                    }
                    game.Equip equip = new game.Equip(equipData);
                    // sKanseiValue[0] to [3] become the Equip's overwritten parameters, so the
                    // bonuses rolled during the animation become its values.
                    equip.SetOverwriteParam(data.EquipData.sKanseiValue[0], data.EquipData.sKanseiValue[1], data.EquipData.sKanseiValue[2], data.EquipData.sKanseiValue[3]);
                    // Pop runs before the equip decision, so the replace question (SubForm 42) is
                    // pushed after Pop has been called on this form.
                    Pop();
                    // The slot is human_.equip_[equipData_.type_]. An empty slot takes the new
                    // Equip directly. For an occupied slot SubForm 42 asks first and assigns it
                    // only on select_ 100.
                    if (human_.equip_[equip.equipData_.type_] == null)
                    {
                        human_.equip_[equip.equipData_.type_] = equip;
                    }
                    else
                    {
                        SubForm sub = new SubForm(42);
                        sub.human_ = human_;
                        sub.equip_ = equip;
                        return Push(sub);
                    }
                }
            }
            else if (type_ == 42)
            {
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (select_ == 100)
                    {
                        // The replacement is written only for select_ 100; any pulse closes this
                        // form.
                        human_.equip_[equip_.equipData_.type_] = equip_;
                    }
                    return Pop();
                }
            }
            else if (type_ == TYPE_GET_ITEM)
            {
                if (dialog_ != null)
                {
                    // A set dialog_ is cleared and the form closes.
                    dialog_ = null;
                    return Pop();
                }
                apdat_.resCom_.seb[8].Frame();
                frame_ = (frame_ + 1) % int.MaxValue;
                if (canvas_.CheckKeyPulse(1048576))
                {
                    return Pop();
                }
            }
            else if (type_ == 26)
            {
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // Only page_ 0 responds. The item needs stock, and items without Check(32) do
                    // nothing on a pulse.
                    if (page_ == 0)
                    {
                        data.ItemData item = (data.ItemData)ary1_.ElementAt(select_);
                        if (item.GetStock() <= 0)
                        {
                            return Push(MakeDialog(LT("アイテムがありません。")));
                        }
                        if (item.Check(32))
                        {
                            apdat_.RemoveAllSubForms();
                            // Check(64) marks a town-wide item. It takes the first null slot of
                            // town.uniqueItem_ with GetMonthFrame() as its frame count and loses
                            // one stock. StartCatch3 then targets the entrance nearest the first
                            // resident's home. With no null slot a dialog is shown and nothing is
                            // used.
                            if (item.Check(64))
                            {
                                game.Map town = apdat_.scene_.GetTownMap();
                                game.Human resident = apdat_.GetFirstResident();
                                game.Building iriguchi = town.GetNearIriguchi(resident.home_.xi_, resident.home_.yi_);
                                bool hasSpace = false;
                                for (int i = 0; i < town.uniqueItem_.Length; i++)
                                {
                                    if (town.uniqueItem_[i] == null)
                                    {
                                        hasSpace = true;
                                        break;
                                    }
                                }
                                // RemoveAllSubForms has already run by this point, so the refusal
                                // dialog is pushed after the stack was cleared.
                                if (!hasSpace)
                                {
                                    return Push(MakeDialog(LT("全体用のアイテムは\n同時に4つしか使えません。")));
                                }
                                for (int i = 0; i < town.uniqueItem_.Length; i++)
                                {
                                    if (town.uniqueItem_[i] == null)
                                    {
                                        town.uniqueItem_[i] = item;
                                        town.uniqueItemFrame_[i] = item.GetMonthFrame();
                                        break;
                                    }
                                }
                                item.SubStock(1, false);
                                apdat_.frmGame_.StartCatch3(iriguchi.GetMapChip(), apdat_.save_.ints[4], apdat_.save_.ints[5], null, item);
                            }
                            else
                            {
                                // Other Check(32) items start BuildMode with the item's chip_ and
                                // id_. Flags 256, 512 and 1024 each start their own event once,
                                // tested in that order.
                                apdat_.frmGame_.BuildMode(item.chip_, item.id_);
                                if (item.Check(256))
                                {
                                    if (!apdat_.CheckAlreadyEvent(TYPE_AISYOU_LIST))
                                    {
                                        apdat_.ExecEvent(TYPE_AISYOU_LIST, null, null);
                                    }
                                }
                                else if (item.Check(512))
                                {
                                    if (!apdat_.CheckAlreadyEvent(TYPE_AISYOU_DETAIL_LIST))
                                    {
                                        apdat_.ExecEvent(TYPE_AISYOU_DETAIL_LIST, null, null);
                                    }
                                }
                                else if (item.Check(1024) && !apdat_.CheckAlreadyEvent(165))
                                {
                                    apdat_.ExecEvent(165, null, null);
                                }
                            }
                            // new_ is cleared on every listed item here, and again on close.
                            for (int i = 0; i < ary1_.Size(); i++)
                            {
                                data.ItemData listItem = (data.ItemData)ary1_.ElementAt(i);
                                listItem.new_ = false;
                            }
                            return true;
                        }
                    }
                }
                else if (apdat_.IsPushSoftLabel(3))
                {
                    for (int i = 0; i < ary1_.Size(); i++)
                    {
                        data.ItemData listItem = (data.ItemData)ary1_.ElementAt(i);
                        listItem.new_ = false;
                    }
                    return Pop();
                }
            }
            else if (type_ == 53)
            {
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // ary1_ is a list of pages. The page's Vector becomes the detail form's ary1_,
                    // together with the chosen HatakeData.
                    java.util.Vector list = (java.util.Vector)ary1_.ElementAt(page_);
                    SubForm sub = new SubForm(35);
                    sub.hatakedata_ = (data.HatakeData)list.ElementAt(select_);
                    sub.ary1_ = list;
                    return Push(sub);
                }
                if (apdat_.IsPushSoftLabel(3))
                {
                    // Closing clears new_ for every non-null hatakeData_ with state_ 1.
                    for (int i = 0; i < apdat_.hatakeData_.Length; i++)
                    {
                        if (apdat_.hatakeData_[i] == null)
                        {
                            continue;
                        }
                        if (apdat_.hatakeData_[i].state_ != 1)
                        {
                            continue;
                        }
                        if (!apdat_.hatakeData_[i].new_)
                        {
                            continue;
                        }
                        apdat_.hatakeData_[i].new_ = false;
                    }
                    return Pop();
                }
            }
            else if (type_ == 32)
            {
                // Event 5 starts once, unless mapchip_'s model id equals TYPE_BUILD_GROUP_LIST.
                if (mapchip_.GetModelId() != TYPE_BUILD_GROUP_LIST && !apdat_.CheckAlreadyEvent(5))
                {
                    apdat_.ExecEvent(5, null, null);
                }
                if (dialog_ != null)
                {
                    // A SubForm 34 child returning result_ other than -1 carries a HatakeData id.
                    // With a mapchip_, this form pops. If that building's hatake_ has no data_
                    // yet, a SubForm(33) is pushed with the id in value1_; otherwise the id goes
                    // to result_. Without a mapchip_ the id goes to result_ and the form pops.
                    if (dialog_.result_ != -1)
                    {
                        if (mapchip_ != null)
                        {
                            Pop();
                            if (mapchip_.GetBuilding().hatake_.data_ == null)
                            {
                                SubForm sub = new SubForm(33);
                                sub.mapchip_ = mapchip_;
                                sub.value1_ = dialog_.result_;
                                return Push(sub);
                            }
                            result_ = dialog_.result_;
                        }
                        else
                        {
                            result_ = dialog_.result_;
                            return Pop();
                        }
                    }
                    dialog_ = null;
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    java.util.Vector list = (java.util.Vector)ary1_.ElementAt(page_);
                    data.HatakeData hatakeData = (data.HatakeData)list.ElementAt(select_);
                    // The child gets the whole page list and the chosen HatakeData. It is kept in
                    // dialog_ so the block above reads its result_.
                    dialog_ = new SubForm(34);
                    dialog_.ary1_ = list;
                    dialog_.hatakedata_ = hatakeData;
                    return Push(dialog_);
                }
                if (apdat_.IsPushSoftLabel(3))
                {
                    // Closing clears new_ on every HatakeData in every page.
                    for (int i = 0; i < ary1_.Size(); i++)
                    {
                        java.util.Vector list = (java.util.Vector)ary1_.ElementAt(i);
                        for (int j = 0; j < list.Size(); j++)
                        {
                            data.HatakeData hatakeData = (data.HatakeData)list.ElementAt(j);
                            hatakeData.new_ = false;
                        }
                    }
                    return Pop();
                }
            }
            else if (type_ == 33)
            {
                if (dialog_ != null)
                {
                    // A type 32 child returning result_ other than -1 replaces the chosen id in
                    // value1_.
                    if (dialog_.result_ != -1 && dialog_.type_ == 32)
                    {
                        value1_ = dialog_.result_;
                    }
                    dialog_ = null;
                }
                if (!apdat_.CheckAlreadyEvent(154))
                {
                    bool allReady = true;
                    for (int i = 0; i < ary1_.Size(); i++)
                    {
                        game.Human human = (game.Human)ary1_.ElementAt(i);
                        // The test parses as (draw_ / TYPE_RESIDENT_LIST) % 3 == 0. Event 154
                        // starts only on updates where that holds and some resident in ary1_ has a
                        // home under construction.
                        if (human.home_.IsConstructing() && draw_ / TYPE_RESIDENT_LIST % 3 == 0)
                        {
                            allReady = false;
                            break;
                        }
                    }
                    if (!allReady)
                    {
                        apdat_.ExecEvent(154, null, null);
                    }
                }
                bool close = false;
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // select_ 1001 closes through the shared close path below.
                    if (select_ == 1001)
                    {
                        close = true;
                    }
                    else
                    {
                        if (select_ == 1000)
                        {
                            // select_ 1000 applies hatakeData_[value1_] to the building's hatake_.
                            // It is refused with no residents in ary1_, with michiganai_ set, or
                            // with too little money. It is also refused when the same data is
                            // already set and hatake_.state_ is not 5.
                            game.Building building = mapchip_.GetBuilding();
                            data.HatakeData oldData = building.hatake_.data_;
                            data.HatakeData newData = apdat_.hatakeData_[value1_];
                            int buildingNum = building.hatake_.buildings_.Size();
                            if (ary1_.Size() == 0)
                            {
                                return Push(MakeDialog(LT("周りにスタッフがいません。\nスタッフの住居を近くに移動しましょう。")));
                            }
                            if (building.michiganai_)
                            {
                                return Push(MakeDialog(LT("道がつながっていません。\n道を設置しましょう。")));
                            }
                            // The price is GetPrice() times the number of buildings in the hatake_
                            // group, halved with integer division when the data stays the same.
                            // Example: 300 × 3 = 900, or 450 for the same data.
                            int price = newData.GetPrice() * buildingNum;
                            if (building.hatake_.data_ == newData)
                            {
                                price /= 2;
                            }
                            if (apdat_.GetMoney() < price)
                            {
                                return Push(MakeDialog(LT("お金が足りません。")));
                            }
                            if (building.hatake_.state_ != 5 && oldData == newData)
                            {
                                return Push(MakeDialog(LT(bririlin.unity.util.StringUtil.Replace(LT("すでに<co=25,85,255><0></co>の\nお世話に取り掛かっています。\n変更する場合は<co=25,85,255>『育てるモノ』</co>を\nタッチしてください。"), newData.name_))));
                            }
                            apdat_.SubMoney(price, 0);
                            // SetHatakeData runs before CheckAnimals on the town map, so that
                            // check sees the new data.
                            building.hatake_.SetHatakeData(newData, true);
                            apdat_.scene_.GetTownMap().CheckAnimals();
                            // Switching away from data whose type_ is 2 sets kenkou_ to 10.
                            if (oldData != newData && oldData != null && oldData.type_ == 2)
                            {
                                building.hatake_.kenkou_ = 10;
                            }
                            result_ = 1;
                            apdat_.RemoveAllSubForms();
                            // The new data's category_ (0, 1 or 2) picks an event, started once
                            // with the first resident's id.
                            if (newData.category_ == 0)
                            {
                                if (!apdat_.CheckAlreadyEvent(6))
                                {
                                    apdat_.ExecEvent(6, null, new int[] { apdat_.GetFirstResident().id_ });
                                }
                            }
                            else if (newData.category_ == 1)
                            {
                                if (!apdat_.CheckAlreadyEvent(70))
                                {
                                    apdat_.ExecEvent(70, null, new int[] { apdat_.GetFirstResident().id_ });
                                }
                            }
                            else if (newData.category_ == 2 && !apdat_.CheckAlreadyEvent(TYPE_CHARA_CATEGORY_LIST))
                            {
                                apdat_.ExecEvent(TYPE_CHARA_CATEGORY_LIST, null, new int[] { apdat_.GetFirstResident().id_ });
                            }
                            // new_ flags are cleared as on close, and true is returned after
                            // RemoveAllSubForms rather than Pop.
                            for (int i = 0; i < apdat_.hatakeData_.Length; i++)
                            {
                                if (apdat_.hatakeData_[i] == null)
                                {
                                    continue;
                                }
                                if (apdat_.hatakeData_[i].state_ != 1)
                                {
                                    continue;
                                }
                                if (!apdat_.hatakeData_[i].new_)
                                {
                                    continue;
                                }
                                apdat_.hatakeData_[i].new_ = false;
                            }
                            return true;
                        }
                        if (select_ == 100)
                        {
                            // select_ 100 opens the type 32 chooser for this mapchip_ into
                            // dialog_; its choice updates value1_ when it returns.
                            dialog_ = new SubForm(32);
                            dialog_.mapchip_ = mapchip_;
                            return Push(dialog_);
                        }
                    }
                }
                if (apdat_.IsPushSoftLabel(3))
                {
                    close = true;
                }
                if (close)
                {
                    // Close clears new_ for every hatakeData_ with state_ 1, whether or not the
                    // flag was set.
                    for (int i = 0; i < apdat_.hatakeData_.Length; i++)
                    {
                        if (apdat_.hatakeData_[i] == null)
                        {
                            continue;
                        }
                        if (apdat_.hatakeData_[i].state_ != 1)
                        {
                            continue;
                        }
                        apdat_.hatakeData_[i].new_ = false;
                    }
                    return Pop();
                }
            }
            else if (type_ == 36)
            {
                // This is the result sequence for one hatake. The steps used are 0 (setup, then
                // the combination list), 1 (combination values), 4 (random bonuses), 5 (resident
                // bonuses), 6 and 7 (result display), 8 (experience) and 10 (final pulse). Static
                // HatakeData fields hold the shown values between updates, and the finish writes
                // them back to the hatake.
                frame_ = (frame_ + 1) % int.MaxValue;
                apdat_.resCom_.seb[8].Frame();
                game.Map map = mapchip_.map_;
                game.Building building = mapchip_.GetBuilding();
                game.Hatake hatake = building.hatake_;
                data.HatakeData hatakeData = building.GetHatakeData();
                // Setup runs at frame_ 1 of step 0. Bonus params 0 to 8 are zeroed first.
                // sKanseiValue starts from the data's params 0 to 4 and the hatake's param 8, with
                // 5 to 7 left at 0.
                if (step_ == 0 && frame_ == 1)
                {
                    for (int i = 0; i < 9; i++)
                    {
                        hatake.SetBonusParam(i, 0);
                    }
                    data.HatakeData.sKanseiValue = new int[9];
                    data.HatakeData.sKanseiValue[0] = hatakeData.GetParam(0);
                    data.HatakeData.sKanseiValue[1] = hatakeData.GetParam(1);
                    data.HatakeData.sKanseiValue[2] = hatakeData.GetParam(2);
                    data.HatakeData.sKanseiValue[3] = hatakeData.GetParam(3);
                    data.HatakeData.sKanseiValue[4] = hatakeData.GetParam(4);
                    data.HatakeData.sKanseiValue[8] = hatake.GetParam(8, false);
                    data.HatakeData.sKanseiEffValue = new int[9];
                    data.HatakeData.sKanseiEffFrame = new int[9];
                    data.HatakeData.sKanseiEffWait = new int[9];
                    data.HatakeData.sKanseiEffBonusData = new java.util.Vector<int[]>();
                    // ary2_ takes the residents around the hatake. Walking backwards, those whose
                    // home is under construction are removed.
                    ary2_ = (java.util.Vector)hatake.GetAroundResident();
                    for (int i = ary2_.Size() - 1; i >= 0; i--)
                    {
                        game.Human human = (game.Human)ary2_.ElementAt(i);
                        if (human.home_.IsConstructing())
                        {
                            ary2_.RemoveElementAt(i);
                        }
                    }
                    // exp starts at 1 and adds each resident's param 0 scaled by job fit. The
                    // scale is 100% when tokuiCategory_ equals the data's category, 66% when it is
                    // -1 and 33% otherwise, each at least 1. Example: two residents with param 30,
                    // one matching and one not, give 1 + 30 + 9 = 40.
                    int exp = 1;
                    for (int i = 0; i < ary2_.Size(); i++)
                    {
                        game.Human human = (game.Human)ary2_.ElementAt(i);
                        int rate = 100;
                        if (human.GetJobData().tokuiCategory_ == -1)
                        {
                            rate = 66;
                        }
                        else if (human.GetJobData().tokuiCategory_ != hatake.data_.category_)
                        {
                            rate = 33;
                        }
                        int value = human.GetParam(0, true) * rate / 100;
                        if (value < 1)
                        {
                            value = 1;
                        }
                        exp += value;
                    }
                    // Each building beyond the first adds 10%: 3 buildings make bonusRate 120, so
                    // 40 becomes 48. value1_ keeps the total and value2_ the part still to pour in
                    // step 8.
                    int bonusRate = 100 + (hatake.buildings_.Size() - 1) * 10;
                    exp = exp * bonusRate / 100;
                    value2_ = value1_ = exp;
                    // Before this hatake changes, the best params 0 to 4 over every hatake on the
                    // map are kept in save_.ints 30, TYPE_ZISSEKI_GET, 32, 33 and 34 when higher.
                    for (int i = 0; i < map.hatakeList_.Size(); i++)
                    {
                        game.Hatake other = map.hatakeList_.ElementAt(i);
                        if (other.GetParam(0, true) > apdat_.save_.ints[30])
                        {
                            apdat_.save_.ints[30] = other.GetParam(0, true);
                        }
                        if (other.GetParam(1, true) > apdat_.save_.ints[TYPE_ZISSEKI_GET])
                        {
                            apdat_.save_.ints[TYPE_ZISSEKI_GET] = other.GetParam(1, true);
                        }
                        if (other.GetParam(2, true) > apdat_.save_.ints[32])
                        {
                            apdat_.save_.ints[32] = other.GetParam(2, true);
                        }
                        if (other.GetParam(3, true) > apdat_.save_.ints[33])
                        {
                            apdat_.save_.ints[33] = other.GetParam(3, true);
                        }
                        if (other.GetParam(4, true) > apdat_.save_.ints[34])
                        {
                            apdat_.save_.ints[34] = other.GetParam(4, true);
                        }
                    }
                }
                // A skip with no queued bonus cuts all running flashes to 0 at once. Sound 1 plays
                // once if any cut flash had a positive value, and skip_ is cleared.
                if (skip_ && data.HatakeData.sKanseiEffBonusData.Size() == 0)
                {
                    bool playSe = false;
                    for (int i = 0; i < data.HatakeData.sKanseiEffFrame.Length; i++)
                    {
                        if (data.HatakeData.sKanseiEffFrame[i] <= 0)
                        {
                            continue;
                        }
                        if (data.HatakeData.sKanseiEffValue[i] > 0)
                        {
                            playSe = true;
                        }
                        data.HatakeData.sKanseiEffFrame[i] = 0;
                        data.HatakeData.sKanseiEffWait[i] = 0;
                        data.HatakeData.sKanseiEffValue[i] = 0;
                    }
                    if (playSe)
                    {
                        apdat_.PlaySe(1);
                    }
                    skip_ = false;
                }
                else
                {
                    // In normal playback the first index with a wait counts it down, and the loop
                    // stops there. Flashes therefore start one after another in index order while
                    // earlier ones keep running. A flash plays sound 1 when its frame equals
                    // TYPE_GET_ITEM and clears its value when it reaches 0.
                    for (int i = 0; i < data.HatakeData.sKanseiEffFrame.Length; i++)
                    {
                        if (data.HatakeData.sKanseiEffWait[i] > 0)
                        {
                            data.HatakeData.sKanseiEffWait[i]--;
                            break;
                        }
                        if (data.HatakeData.sKanseiEffFrame[i] <= 0)
                        {
                            continue;
                        }
                        if (data.HatakeData.sKanseiEffFrame[i] == TYPE_GET_ITEM)
                        {
                            apdat_.PlaySe(1);
                        }
                        data.HatakeData.sKanseiEffFrame[i]--;
                        if (data.HatakeData.sKanseiEffFrame[i] <= 0)
                        {
                            data.HatakeData.sKanseiEffValue[i] = 0;
                        }
                    }
                }
                if (skip_)
                {
                    // With skip_ set, every queued bonus [param, amount, progress, delay] applies
                    // at once. The amount is added to sKanseiValue and flashed for 20 updates, and
                    // params 0 to 3 clamp at 999. Sound 1 plays once if anything was queued.
                    if (data.HatakeData.sKanseiEffBonusData.Size() > 0)
                    {
                        apdat_.PlaySe(1);
                    }
                    for (int i = data.HatakeData.sKanseiEffBonusData.Size() - 1; i >= 0; i--)
                    {
                        int[] bonusData = data.HatakeData.sKanseiEffBonusData.ElementAt(i);
                        data.HatakeData.sKanseiEffFrame[bonusData[0]] = 20;
                        data.HatakeData.sKanseiEffValue[bonusData[0]] = bonusData[1];
                        data.HatakeData.sKanseiValue[bonusData[0]] += bonusData[1];
                        if (bonusData[0] <= 3)
                        {
                            data.HatakeData.sKanseiValue[bonusData[0]] = main.AppData.ClampMax(data.HatakeData.sKanseiValue[bonusData[0]], 999);
                        }
                        data.HatakeData.sKanseiEffBonusData.RemoveElementAt(i);
                    }
                }
                else
                {
                    // Without skip_, each bonus waits out its delay in [3], then counts [2] up to
                    // 20 before applying the same way.
                    for (int i = data.HatakeData.sKanseiEffBonusData.Size() - 1; i >= 0; i--)
                    {
                        int[] bonusData = data.HatakeData.sKanseiEffBonusData.ElementAt(i);
                        if (bonusData[3] > 0)
                        {
                            bonusData[3]--;
                        }
                        else
                        {
                            bonusData[2]++;
                            if (bonusData[2] >= 20)
                            {
                                data.HatakeData.sKanseiEffFrame[bonusData[0]] = 20;
                                data.HatakeData.sKanseiEffValue[bonusData[0]] = bonusData[1];
                                data.HatakeData.sKanseiValue[bonusData[0]] += bonusData[1];
                                if (bonusData[0] <= 3)
                                {
                                    data.HatakeData.sKanseiValue[bonusData[0]] = main.AppData.ClampMax(data.HatakeData.sKanseiValue[bonusData[0]], 999);
                                }
                                data.HatakeData.sKanseiEffBonusData.RemoveElementAt(i);
                            }
                        }
                    }
                }
                // At frame_ 5 ary1_ is rebuilt from GetCombination as [Building, CombinationData]
                // pairs: at most 20, one per building, ignoring combinations of type_ 4. With no
                // pairs frame_ jumps to 60, skipping the add phase of step 1.
                if (step_ == 0 && frame_ >= 5)
                {
                    java.util.Vector<int[]> combinations = hatake.GetCombination();
                    ary1_ = new java.util.Vector();
                    step_ = 1;
                    frame_ = 0;
                    if (combinations.Size() == 0)
                    {
                        frame_ = 60;
                    }
                    else
                    {
                        for (int i = 0; i < combinations.Size(); i++)
                        {
                            int[] combination = combinations.ElementAt(i);
                            data.CombinationData combinationData = apdat_.combinationData_[combination[0]];
                            if (combinationData.type_ == 4)
                            {
                                continue;
                            }
                            // combination[3] selects the row and combination[2] the column of
                            // map.mapchips_; combination[0] indexes combinationData_.
                            game.MapChip chip = map.mapchips_[combination[3]][combination[2]];
                            // Combinations with Check(2) use the chip's child_ building when it
                            // has one; the rest use the chip's own building.
                            if (combinationData.Check(2) && chip.child_ != null)
                            {
                                if (ary1_.Size() < 20)
                                {
                                    bool found = false;
                                    // The inner loop compares each stored pair's building, so a
                                    // building appears only once.
                                    for (int j = 0; j < ary1_.Size(); j++)
                                    {
                                        object[] entry = (object[])ary1_.ElementAt(j);
                                        game.Building target = (game.Building)entry[0];
                                        if (target == chip.child_)
                                        {
                                            found = true;
                                            break;
                                        }
                                    }
                                    if (!found)
                                    {
                                        ary1_.AddElement(new object[] { chip.child_, combinationData });
                                    }
                                }
                            }
                            else
                            {
                                game.Building chipBuilding = chip.GetBuilding();
                                if (!ary1_.Contains(chipBuilding) && ary1_.Size() < 20)
                                {
                                    bool found = false;
                                    for (int j = 0; j < ary1_.Size(); j++)
                                    {
                                        object[] entry = (object[])ary1_.ElementAt(j);
                                        game.Building target = (game.Building)entry[0];
                                        if (target == chipBuilding)
                                        {
                                            found = true;
                                            break;
                                        }
                                    }
                                    if (!found)
                                    {
                                        ary1_.AddElement(new object[] { chipBuilding, combinationData });
                                    }
                                }
                            }
                        }
                        if (ary1_.Size() == 0)
                        {
                            frame_ = 60;
                        }
                    }
                }
                if (step_ == 1)
                {
                    // At frame_ TYPE_SOUBI_KAIHATSU_CONFIRM, used here as a frame count, each
                    // combination with hatakeParamType_ up to 8 adds hatakeValue_ to that param.
                    // That param is flashed for 20 updates.
                    if (frame_ == TYPE_SOUBI_KAIHATSU_CONFIRM)
                    {
                        java.util.Vector<int[]> combinations = hatake.GetCombination();
                        for (int i = 0; i < combinations.Size(); i++)
                        {
                            int[] combination = combinations.ElementAt(i);
                            data.CombinationData combinationData = apdat_.combinationData_[combination[0]];
                            if (combinationData.hatakeParamType_ > 8)
                            {
                                continue;
                            }
                            int paramType = combinationData.hatakeParamType_;
                            data.HatakeData.sKanseiEffFrame[paramType] = 20;
                            int value = combinationData.hatakeValue_;
                            data.HatakeData.sKanseiEffValue[paramType] += value;
                            data.HatakeData.sKanseiValue[paramType] += value;
                            // Params 0 to 3 clamp at 999. Param 8 instead clamps at
                            // hatake.GetParam(7, true), has its flash cleared and plays sound 1 at
                            // once.
                            if (paramType <= 3)
                            {
                                data.HatakeData.sKanseiValue[paramType] = main.AppData.ClampMax(data.HatakeData.sKanseiValue[paramType], 999);
                            }
                            else if (paramType == 8)
                            {
                                data.HatakeData.sKanseiEffFrame[paramType] = 0;
                                data.HatakeData.sKanseiValue[paramType] = main.AppData.ClampMax(data.HatakeData.sKanseiValue[paramType], hatake.GetParam(7, true));
                                apdat_.PlaySe(1);
                            }
                        }
                        // Each flashing param then gets a 20-update wait, which staggers the
                        // flashes through the playback loop above.
                        for (int i = 0; i < data.HatakeData.sKanseiEffFrame.Length; i++)
                        {
                            if (data.HatakeData.sKanseiEffFrame[i] > 0)
                            {
                                data.HatakeData.sKanseiEffWait[i] = 20;
                            }
                        }
                    }
                    // Step 1 ends once frame_ is at least 60, no flash is running and frame2_ has
                    // then counted past 20. It then moves to step 4 with sound 2.
                    bool effectEnd = true;
                    for (int i = 0; i < data.HatakeData.sKanseiEffFrame.Length; i++)
                    {
                        if (data.HatakeData.sKanseiEffFrame[i] > 0)
                        {
                            effectEnd = false;
                            break;
                        }
                    }
                    if (frame_ >= 60 && effectEnd)
                    {
                        frame2_++;
                        if (frame2_ > 20)
                        {
                            step_ = 4;
                            frame_ = 0;
                            frame2_ = 0;
                            apdat_.PlaySe(2);
                        }
                    }
                }
                if (step_ == 4)
                {
                    // At frame_ 20 of step 4, sKanseiValue[8] bonuses are queued. Each has param
                    // Random(5), amount Random(3) raised to at least 1, and delays 0, 4, 8 and so
                    // on, so they apply one by one.
                    if (frame_ == 20)
                    {
                        int count = data.HatakeData.sKanseiValue[8];
                        if (count > 0)
                        {
                            for (int i = 0; i < count; i++)
                            {
                                int[] bonusData = new int[4];
                                bonusData[0] = main.AppData.Random(5);
                                bonusData[1] = main.AppData.Random(3);
                                if (bonusData[1] < 1)
                                {
                                    bonusData[1] = 1;
                                }
                                bonusData[2] = 0;
                                bonusData[3] = i * 4;
                                data.HatakeData.sKanseiEffBonusData.AddElement(bonusData);
                            }
                        }
                    }
                    // Once all bonuses have applied and frame2_ passes 20, step 5 follows, or step
                    // 6 when no resident is left in ary2_.
                    if (frame_ >= 20 && data.HatakeData.sKanseiEffBonusData.Size() == 0)
                    {
                        frame2_++;
                        if (frame2_ > 20)
                        {
                            frame_ = 0;
                            if (ary2_.Size() == 0)
                            {
                                step_ = 6;
                            }
                            else
                            {
                                step_ = 5;
                            }
                            frame2_ = 0;
                            apdat_.PlaySe(6);
                        }
                    }
                }
                if (step_ == 5)
                {
                    if (frame_ == 20)
                    {
                        // Each resident's param 1 is scaled by the same job fit (100, 66 or 33%,
                        // at least 1) and summed. average is total / 4 whatever the number of
                        // residents. base is average * 2 / 3 (at least 1) and randomValue is
                        // average / 3 (at least 2). Example: a total of 60 gives average 15, base
                        // 10 and randomValue 5, so each of params 0 to 4 gets 10 + Random(5).
                        int total = 0;
                        for (int i = 0; i < ary2_.Size(); i++)
                        {
                            game.Human human = (game.Human)ary2_.ElementAt(i);
                            int value = human.GetParam(1, true);
                            int rate = 100;
                            if (human.GetJobData().tokuiCategory_ == hatakeData.category_)
                            {
                                rate = 100;
                            }
                            else if (human.GetJobData().tokuiCategory_ == -1)
                            {
                                rate = 66;
                            }
                            else
                            {
                                rate = 33;
                            }
                            value = value * rate / 100;
                            if (value < 1)
                            {
                                value = 1;
                            }
                            total += value;
                        }
                        int average = total / 4;
                        int baseValue = average * 2 / 3;
                        if (baseValue < 1)
                        {
                            baseValue = 1;
                        }
                        int randomValue = average * 1 / 3;
                        if (randomValue < 2)
                        {
                            randomValue = 2;
                        }
                        for (int i = 0; i < 5; i++)
                        {
                            int[] bonusData = new int[4];
                            bonusData[0] = i;
                            bonusData[1] = baseValue + main.AppData.Random(randomValue);
                            bonusData[2] = 0;
                            // Delays of i * 10 apply the five bonuses 10 updates apart.
                            bonusData[3] = i * 10;
                            data.HatakeData.sKanseiEffBonusData.AddElement(bonusData);
                        }
                    }
                    // When every bonus has applied, step 6 starts with sound TYPE_BUILD_INFO.
                    if (frame_ >= 20 && data.HatakeData.sKanseiEffBonusData.Size() == 0)
                    {
                        step_ = 6;
                        frame_ = 0;
                        apdat_.PlaySe(TYPE_BUILD_INFO);
                    }
                }
                // Step 6 lasts seb[60].GetMaxFrame() updates, after which step 7 waits for a
                // pulse.
                if (step_ == 6 && frame_ >= apdat_.resCom_.seb[60].GetMaxFrame())
                {
                    step_ = 7;
                }
                if (step_ == 8)
                {
                    // Step 8 pours value2_ into the data's experience at value1_ / 20 per update,
                    // at least 1 and no more than what is left. Example: value1_ 48 gives 2 per
                    // update, taking about 24 updates.
                    if (value2_ > 0)
                    {
                        int add = value1_ / 20;
                        if (add < 1)
                        {
                            add = 1;
                        }
                        if (value2_ < add)
                        {
                            add = value2_;
                        }
                        int oldLevel = hatakeData.level_;
                        // AddExp returns a part that is added back to value2_. A level change
                        // pushes a TYPE_HATAKE_LEVEL_UP form on top while this one stays. Reaching
                        // levelMax_ drops whatever is left.
                        int rest = hatakeData.AddExp(add);
                        value2_ -= add;
                        value2_ += rest;
                        if (oldLevel != hatakeData.level_)
                        {
                            SubForm sub = new SubForm(TYPE_HATAKE_LEVEL_UP);
                            sub.hatakedata_ = hatakeData;
                            Push(sub);
                            if (hatakeData.level_ >= hatakeData.levelMax_)
                            {
                                value2_ = 0;
                            }
                        }
                    }
                    // Step 10 waits for the final pulse.
                    if (value2_ == 0)
                    {
                        step_ = 10;
                    }
                }
                bool finish = false;
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // A pulse in step 1 skips ahead. Before frame_ TYPE_SOUBI_KAIHATSU_CONFIRM it
                    // jumps to frame_ TYPE_SOUBI_LIST; after it, to frame_ 60 and frame2_ 20. At
                    // exactly that frame nothing changes. skip_ then shortens the flash and bonus
                    // playback.
                    if (step_ == 1)
                    {
                        if (!skip_)
                        {
                            if (frame_ < TYPE_SOUBI_KAIHATSU_CONFIRM)
                            {
                                frame_ = TYPE_SOUBI_LIST;
                                skip_ = true;
                            }
                            else if (frame_ != TYPE_SOUBI_KAIHATSU_CONFIRM)
                            {
                                frame_ = 60;
                                frame2_ = 20;
                                skip_ = true;
                            }
                        }
                    }
                    else if (step_ == 4 || step_ == 5)
                    {
                        // In steps 4 and 5 a pulse before frame_ 20 jumps to TYPE_GET_ITEM, and a
                        // later one sets frame_ and frame2_ to 20. skip_ is set either way.
                        if (!skip_)
                        {
                            if (frame_ < 20)
                            {
                                frame_ = TYPE_GET_ITEM;
                                skip_ = true;
                            }
                            else
                            {
                                frame_ = 20;
                                frame2_ = 20;
                                skip_ = true;
                            }
                        }
                    }
                    else if (step_ == 7)
                    {
                        // In step 7, hatake data already at max level finishes; otherwise step 8
                        // starts pouring.
                        if (hatakeData.IsLevelMax())
                        {
                            finish = true;
                        }
                        else
                        {
                            step_ = 8;
                        }
                    }
                    else if (step_ == 10)
                    {
                        finish = true;
                    }
                }
                if (finish)
                {
                    // Finish writes the shown values back: for each index except 7 and 8,
                    // SetBonusParam gets sKanseiValue[i] minus GetParam(i, true). The save_.ints
                    // best records are then updated from this hatake before Pop.
                    for (int i = 0; i < data.HatakeData.sKanseiValue.Length; i++)
                    {
                        if (i == 7 || i == 8)
                        {
                            continue;
                        }
                        int current = hatake.GetParam(i, true);
                        int target = data.HatakeData.sKanseiValue[i];
                        hatake.SetBonusParam(i, target - current);
                    }
                    if (hatake.GetParam(0, true) > apdat_.save_.ints[30])
                    {
                        apdat_.save_.ints[30] = hatake.GetParam(0, true);
                    }
                    if (hatake.GetParam(1, true) > apdat_.save_.ints[TYPE_ZISSEKI_GET])
                    {
                        apdat_.save_.ints[TYPE_ZISSEKI_GET] = hatake.GetParam(1, true);
                    }
                    if (hatake.GetParam(2, true) > apdat_.save_.ints[32])
                    {
                        apdat_.save_.ints[32] = hatake.GetParam(2, true);
                    }
                    if (hatake.GetParam(3, true) > apdat_.save_.ints[33])
                    {
                        apdat_.save_.ints[33] = hatake.GetParam(3, true);
                    }
                    if (hatake.GetParam(4, true) > apdat_.save_.ints[34])
                    {
                        apdat_.save_.ints[34] = hatake.GetParam(4, true);
                    }
                    return Pop();
                }
            }
            else if (type_ == 64)
            {
                if (dialog_ != null)
                {
                    // A count child (37) returning result_ above 0 passes the count in result_ and
                    // the id TYPE_LIST2[select_] in value0_ to the parent, then closes. A result_
                    // of 0 or less only clears dialog_.
                    if (dialog_.result_ > 0)
                    {
                        result_ = dialog_.result_;
                        value0_ = data.HatakeData.TYPE_LIST2[select_];
                        return Pop();
                    }
                    dialog_ = null;
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    dialog_ = new SubForm(37);
                    // The count child gets the selected id in value0_, which it uses to look up
                    // how much is on hand.
                    dialog_.value0_ = data.HatakeData.TYPE_LIST2[select_];
                    return Push(dialog_);
                }
            }
            else if (type_ == 59)
            {
            }
            else if (type_ == 37)
            {
                // frame2_ counts how long a paging key is held. It advances only when a key was
                // held on the previous update (value2_ above 0) and goes back to 0 on an update
                // without one.
                if (value2_ > 0)
                {
                    frame2_++;
                }
                value2_ = 0;
                int min = 1;
                // Counts run from 1 up to the on-hand amount clamped at 99, and wrap at both ends.
                // With nothing on hand max is 0, so stepping down from 1 sets value1_ to 0.
                int max = main.AppData.ClampMax(apdat_.GetZaikoNum(value0_, true), 99);
                if (canvas_.CheckKeyRepeat(65536))
                {
                    // Graph.Easing(10, 1, 20, frame2_, 10) gives the interval. value1_ changes
                    // only when frame2_ is a multiple of it, so the repeat rate follows the hold
                    // time.
                    int interval = bririlin.unity.graph.Graph.Easing(10, 1, 20, frame2_, 10);
                    if (frame2_ % interval == 0)
                    {
                        value1_ = value1_ - 1;
                        if (value1_ < min)
                        {
                            value1_ = max;
                        }
                    }
                    value2_ = 1;
                }
                else if (canvas_.CheckKeyRepeat(262144))
                {
                    int interval = bririlin.unity.graph.Graph.Easing(10, 1, 20, frame2_, 10);
                    if (frame2_ % interval == 0)
                    {
                        value1_ = value1_ + 1;
                        if (value1_ > max)
                        {
                            value1_ = min;
                        }
                    }
                    value2_ = 1;
                }
                if (value2_ == 0)
                {
                    frame2_ = 0;
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // A pulse returns value1_ in result_ and closes the form.
                    result_ = value1_;
                    return Pop();
                }
            }
            else if (type_ == TYPE_NEW_CUSTOMER)
            {
                // From frame 80, the press pushes a SubForm(24) for the category of
                // characters_[value1_] with chara_ set, then pops this form and returns the Pop
                // result.
                frame_ = (frame_ + 1) % int.MaxValue;
                if (frame_ >= 80)
                {
                    apdat_.resCom_.seb[8].Frame();
                    if (apdat_.IsPushSoftLabel(3, 1048576))
                    {
                        SubForm sub = new SubForm(24);
                        data.CharaCategoryData category = apdat_.characters_[value1_].GetCharaCategory();
                        sub.value1_ = category.id_;
                        sub.chara_ = apdat_.characters_[value1_];
                        Push(sub);
                        return Pop();
                    }
                }
                else if (canvas_.CheckKeyPulse(1048576))
                {
                    frame_ = 80;
                }
            }
            else if (type_ == 16)
            {
                frame_ = (frame_ + 1) % int.MaxValue;
                if (frame_ >= 80)
                {
                    apdat_.resCom_.seb[8].Frame();
                    if (apdat_.IsPushSoftLabel(3, 1048576))
                    {
                        // The CORNER_LIST_SEASON_W event starts once on close.
                        if (!apdat_.CheckAlreadyEvent(CORNER_LIST_SEASON_W))
                        {
                            apdat_.ExecEvent(CORNER_LIST_SEASON_W, null, null);
                        }
                        return Pop();
                    }
                }
                else if (canvas_.CheckKeyPulse(1048576))
                {
                    frame_ = 80;
                }
            }
            else if (type_ == 66)
            {
                frame_ = (frame_ + 1) % int.MaxValue;
                if (frame_ >= 80)
                {
                    apdat_.resCom_.seb[8].Frame();
                    if (apdat_.IsPushSoftLabel(3, 1048576))
                    {
                        // Closing adds value1_ as money through AddMoney(value1_, 2).
                        apdat_.AddMoney(value1_, 2);
                        return Pop();
                    }
                }
                else if (canvas_.CheckKeyPulse(1048576))
                {
                    frame_ = 80;
                }
            }
            else if (type_ == TYPE_TUUSAN_RAIJYOUSYASUU)
            {
                // human_.Update runs on every update; frame_ and seb[8] advance only while human_
                // has no script entries left.
                human_.Update();
                if (human_.script_.Size() == 0)
                {
                    frame_ = (frame_ + 1) % int.MaxValue;
                    apdat_.resCom_.seb[8].Frame();
                }
                if (page_ == 1)
                {
                    frame2_ = (frame2_ + 1) % int.MaxValue;
                }
                bool update = false;
                // A press first cuts a running script and sets x_ to 120. Otherwise a frame2_ of
                // 50 or more finishes. On page_ 0 a press jumps frame_ to 50, or from 50 on turns
                // to page_ 1, finishing at once when value2_ is 0. On page_ 1 a press jumps
                // frame2_ to 50.
                if (apdat_.IsPushSoftLabel(3, 1048576))
                {
                    if (human_.script_.Size() > 0)
                    {
                        human_.ClearScript();
                        human_.x_ = 120f;
                    }
                    else if (frame2_ >= 50)
                    {
                        update = true;
                    }
                    else if (page_ == 0)
                    {
                        if (frame_ < 50)
                        {
                            frame_ = 50;
                        }
                        else
                        {
                            page_ = 1;
                            if (value2_ == 0)
                            {
                                update = true;
                            }
                        }
                    }
                    else if (frame2_ < 50)
                    {
                        frame2_ = 50;
                    }
                }
                if (update)
                {
                    // Finishing runs event 76 the first time and TYPE_BOUSHI_SENTAKU after that,
                    // both with characterIndex_.
                    if (!apdat_.CheckAlreadyEvent(76))
                    {
                        apdat_.ExecEvent(76, null, new int[] { human_.characterIndex_ });
                    }
                    else
                    {
                        apdat_.ExecEvent(TYPE_BOUSHI_SENTAKU, null, new int[] { human_.characterIndex_ });
                    }
                    return Pop();
                }
            }
            else if (type_ == TYPE_MANZOKU_LEVEL_UP)
            {
                frame_ = (frame_ + 1) % int.MaxValue;
                if (frame_ >= 80)
                {
                    apdat_.resCom_.seb[8].Frame();
                    if (apdat_.IsPushSoftLabel(3, 1048576))
                    {
                        // The press pushes SubForm(58) with the same chara_, then pops this form.
                        SubForm sub = new SubForm(58);
                        sub.chara_ = chara_;
                        Push(sub);
                        return Pop();
                    }
                }
                else if (canvas_.CheckKeyPulse(1048576))
                {
                    frame_ = 80;
                }
            }
            else if (type_ == 58)
            {
                frame_ = (frame_ + 1) % int.MaxValue;
                // frame_ equals 1 only once, so one of the two events runs once per visit: 132 the
                // first time and 133 afterwards.
                if (frame_ == 1)
                {
                    if (!apdat_.CheckAlreadyEvent(132))
                    {
                        apdat_.ExecEvent(132, null, null);
                    }
                    else
                    {
                        apdat_.ExecEvent(133, null, null);
                    }
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    data.CharaCategoryData category = chara_.GetCharaCategory();
                    // select_ picks one customer param of the chara's category. A param at 7 or
                    // more is refused; otherwise AddCustomerParam raises it, and select_ 0 to 4
                    // each run their own event with chara_.id_.
                    if (category.GetCustomerParam(select_) >= 7)
                    {
                        return Push(MakeDialog(LT("すでに最大までパワーアップしています。")));
                    }
                    category.AddCustomerParam(select_);
                    if (select_ == 0)
                    {
                        apdat_.ExecEvent(TYPE_HUKUSOU_MENU, null, new int[] { chara_.id_ });
                    }
                    else if (select_ == 1)
                    {
                        apdat_.ExecEvent(TYPE_HUKUSOU_SENTAKU1, null, new int[] { chara_.id_ });
                    }
                    else if (select_ == 2)
                    {
                        apdat_.ExecEvent(TYPE_HUKUSOU_SENTAKU2, null, new int[] { chara_.id_ });
                    }
                    else if (select_ == 3)
                    {
                        apdat_.ExecEvent(85, null, new int[] { chara_.id_ });
                    }
                    else if (select_ == 4)
                    {
                        apdat_.ExecEvent(86, null, new int[] { chara_.id_ });
                    }
                    return Pop();
                }
            }
            else if (type_ == TYPE_HATAKE_LEVEL_UP)
            {
                frame_ = (frame_ + 1) % int.MaxValue;
                // Same banner flow as the other banners, with a 100-update wait.
                int waitFrame = 100;
                if (frame_ >= waitFrame)
                {
                    apdat_.resCom_.seb[8].Frame();
                    if (apdat_.IsPushSoftLabel(3, 1048576))
                    {
                        return Pop();
                    }
                }
                else if (canvas_.CheckKeyPulse(1048576))
                {
                    frame_ = waitFrame;
                }
            }
            else if (type_ == TYPE_JOB_RANKUP)
            {
                frame_ = (frame_ + 1) % int.MaxValue;
                if (page_ == 1)
                {
                    frame2_ = (frame2_ + 1) % int.MaxValue;
                }
                // From frame 60 to 79 a press turns to page_ 1. Once page_ 1 has counted frame2_
                // to 20, a press raises jobRank_ by 1 (capped at 7), adds 3 to params 0, 1 and 2,
                // and closes. A press outside both windows jumps to frame 60 and page 1.
                if (frame_ >= 60 && frame_ < 80)
                {
                    apdat_.resCom_.seb[8].Frame();
                    if (apdat_.IsPushSoftLabel(3, 1048576))
                    {
                        page_ = 1;
                    }
                }
                else if (frame2_ >= 20)
                {
                    apdat_.resCom_.seb[8].Frame();
                    if (apdat_.IsPushSoftLabel(3, 1048576))
                    {
                        human_.jobRank_ = main.AppData.ClampMax(human_.jobRank_ + 1, 7);
                        human_.AddParam(0, 3);
                        human_.AddParam(1, 3);
                        human_.AddParam(2, 3);
                        return Pop();
                    }
                }
                else if (canvas_.CheckKeyPulse(1048576))
                {
                    frame_ = 60;
                    page_ = 1;
                }
            }
            else if (type_ == 51)
            {
                if (canvas_.CheckKeyRepeat(65536))
                {
                    // page_ cycles over three pages.
                    page_ = (page_ - 1 + 3) % 3;
                }
                else if (canvas_.CheckKeyRepeat(262144))
                {
                    page_ = (page_ + 1 + 3) % 3;
                }
                else
                {
                    if (canvas_.CheckKeyPulse(1048576))
                    {
                        return Pop();
                    }
                    // Soft label TYPE_SHOP_MENU opens an InputPanel seeded with save_.strs[0] and
                    // a limit of 16. This update returns true, and the callback runs when the
                    // panel finishes.
                    if (apdat_.IsPushSoftLabel(TYPE_SHOP_MENU))
                    {
                        text_ = apdat_.save_.strs[0];
                        // 入力パネルからの入力時
                        system.panel.InputPanel panel = new system.panel.InputPanel(system.BririlinText.LT("名前(全角8文字)"), text_, 16, 2, null);
                        panel.SetItemName(system.BririlinText.LT("名前(全角8文字)").Trim());
                        panel.Show(canvas_, new kfw.panel.MainPanel.OnFinishMethod((string ret) =>
                        {
                            try
                            {
                                // Non-empty input becomes text_ unless CheckIfHaveBanWord flags
                                // it. Empty or flagged input leaves the previous text_, which
                                // still goes through the checks below.
                                if (ret != null && java.lang.StringEx.Length(ret) > 0)
                                {
                                    // NGワード登録の確認
                                    data.StreamingData streamingData = data.StreamingData.GetInstance();
                                    if (streamingData.CheckIfHaveBanWord(ret))
                                    {
                                        Push("不可使用禁用词，请重试");
                                    }
                                    else
                                    {
                                        text_ = ret;
                                    }
                                }
                                // A name that is blank after Trim is refused, and
                                // IsEffectiveRegistName must pass before save_.strs[0] is written.
                                if (java.lang.StringEx.Length(text_.Trim()) == 0)
                                {
                                    Push(MakeDialog(system.BririlinText.LT("空白以外で入力してください")));
                                    return;
                                }
                                // リモート送信データの文字列で扱えない文字を弾く
                                if (!system.friend.ui.FriendData.IsEffectiveRegistName(text_))
                                {
                                    Push(MakeDialog(system.BririlinText.LT("利用できない文字があります")));
                                    return;
                                }
                                apdat_.save_.strs[0] = text_;
                            }
                            catch (System.Exception e)
                            {
                                throw e;
                            }
                            finally
                            {
                                // パネル表示後はボタンを戻す
                                int keyIndex1 = configData_[type_][0];
                                // The finally block runs on every path, including the early
                                // returns, so the soft labels from configData_[type_] are restored
                                // whatever the input.
                                int keyIndex2 = configData_[type_][1];
                                SetSoftLabel(main.AppData.softLabels_[keyIndex1], main.AppData.softLabels_[keyIndex2], null, null);
                            }
                        }));
                        return true;
                    }
                }
            }
            else if (type_ == TYPE_NEW_SOUBI)
            {
                if (dialog_ != null)
                {
                    // A set dialog_ closes this form.
                    return Pop();
                }
                // jingle_ is set while frame_ is 0, before the increment below.
                if (frame_ == 0)
                {
                    jingle_ = TYPE_SOUBI_KAIHATSU_CONFIRM;
                }
                frame_ = (frame_ + 1) % int.MaxValue;
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // A press up to frame 80 jumps there, and a later press closes.
                    if (frame_ <= 80)
                    {
                        frame_ = 80;
                    }
                    else
                    {
                        return Pop();
                    }
                }
            }
            else if (type_ == 30)
            {
                if (!apdat_.CheckAlreadyEvent(TYPE_BUILD_INFO2))
                {
                    apdat_.ExecEvent(TYPE_BUILD_INFO2, null, null);
                }
                // Rewards queued in ary2_ as [id, amount] are paid one per update: AddZaiko runs,
                // the first entry is removed, and a TYPE_ZISSEKI_GET form is shown in dialog_.
                // ary2_ is set to null when drained, which ends this block.
                if (ary2_ != null)
                {
                    int[] reward = (int[])ary2_.FirstElement();
                    apdat_.AddZaiko(reward[0], reward[1]);
                    ary2_.RemoveElementAt(0);
                    if (ary2_.Size() == 0)
                    {
                        ary2_ = null;
                    }
                    dialog_ = new SubForm(TYPE_ZISSEKI_GET);
                    dialog_.value0_ = reward[0];
                    dialog_.value1_ = reward[1];
                    return Push(dialog_);
                }
                // After a reward form closes, states are rechecked. State 0 with findTermScript_
                // passing becomes 1, and state 1 with clearTermScript_ passing becomes 2. Both can
                // happen in one pass because the second test follows the first.
                if (dialog_ != null)
                {
                    dialog_ = null;
                    for (int i = 0; i < apdat_.zissekiData_.Length; i++)
                    {
                        if (apdat_.zissekiData_[i] == null)
                        {
                            continue;
                        }
                        if (apdat_.zissekiData_[i].state_ == 0 && apdat_.CheckTermScript(apdat_.zissekiData_[i].findTermScript_, null))
                        {
                            apdat_.zissekiData_[i].ChangeState(1);
                        }
                        if (apdat_.zissekiData_[i].state_ == 1 && apdat_.CheckTermScript(apdat_.zissekiData_[i].clearTermScript_, null))
                        {
                            apdat_.zissekiData_[i].ChangeState(2);
                        }
                    }
                    // The lists are rebuilt: ary1_[0] gathers all categories and ary1_[c] holds
                    // category c, for c from 1 to CATEGORY_NAME.Length - 1. States 0 and 3 are
                    // left out. State 2 entries are inserted at the front, so they come first in
                    // reverse scan order, and state 1 entries are appended.
                    ary1_ = new java.util.Vector();
                    java.util.Vector<data.ZissekiData> allList = new java.util.Vector<data.ZissekiData>();
                    ary1_.AddElement(allList);
                    for (int category = 1; category < data.ZissekiData.CATEGORY_NAME.Length; category++)
                    {
                        java.util.Vector<data.ZissekiData> categoryList = new java.util.Vector<data.ZissekiData>();
                        ary1_.AddElement(categoryList);
                        for (int i = 0; i < apdat_.zissekiData_.Length; i++)
                        {
                            if (apdat_.zissekiData_[i] == null)
                            {
                                continue;
                            }
                            if (apdat_.zissekiData_[i].state_ == 0)
                            {
                                continue;
                            }
                            if (apdat_.zissekiData_[i].state_ == 3)
                            {
                                continue;
                            }
                            if (apdat_.zissekiData_[i].state_ == 2)
                            {
                                if (apdat_.zissekiData_[i].category_ == category)
                                {
                                    allList.InsertElementAt(apdat_.zissekiData_[i], 0);
                                    categoryList.InsertElementAt(apdat_.zissekiData_[i], 0);
                                }
                            }
                            else if (apdat_.zissekiData_[i].category_ == category)
                            {
                                allList.AddElement(apdat_.zissekiData_[i]);
                                categoryList.AddElement(apdat_.zissekiData_[i]);
                            }
                        }
                    }
                    // Scroll and selection reset, and the counts follow the list of the current
                    // page_.
                    scrollValue_ = 0;
                    select_ = 0;
                    touchScrollSpeed_ = 0f;
                    touchScrollDecimal_ = 0f;
                    touchDragDistance_ = 0f;
                    touchScroll_ = 0;
                    numElements_ = ((java.util.Vector<data.ZissekiData>)ary1_.ElementAt(page_)).Size();
                    numMaxElements_ = numElements_;
                    if (!apdat_.CheckAlreadyEvent(TYPE_NOTES))
                    {
                        apdat_.ExecEvent(TYPE_NOTES, null, null);
                    }
                }
                java.util.Vector<data.ZissekiData> list = (java.util.Vector<data.ZissekiData>)ary1_.ElementAt(page_);
                // frame2_ is a countdown started by a pulse; when it reaches 0 the claim runs.
                if (frame2_ > 0)
                {
                    frame2_--;
                    if (frame2_ == 0)
                    {
                        java.util.Vector<int[]> rewards = new java.util.Vector<int[]>();
                        if (select_ == 1000)
                        {
                            // select_ 1000 claims every state 2 entry on this page, walking
                            // backwards so removal does not skip. Points are merged per
                            // pointType_, so two entries of one type with 5 and 3 points give a
                            // single reward of 8.
                            for (int i = list.Size() - 1; i >= 0; i--)
                            {
                                data.ZissekiData zisseki = list.ElementAt(i);
                                if (zisseki.state_ == 2)
                                {
                                    bool found = false;
                                    for (int j = 0; j < rewards.Size(); j++)
                                    {
                                        int[] reward = rewards.ElementAt(j);
                                        if (reward[0] == zisseki.pointType_)
                                        {
                                            reward[1] += zisseki.point_;
                                            found = true;
                                            break;
                                        }
                                    }
                                    if (!found)
                                    {
                                        rewards.AddElement(new int[] { zisseki.pointType_, zisseki.point_ });
                                    }
                                    // Claimed entries go to state 3 and leave this page's list.
                                    // The rebuild after the reward form drops them from the other
                                    // lists, because state 3 is skipped there.
                                    zisseki.ChangeState(3);
                                    list.RemoveElementAt(i);
                                }
                            }
                        }
                        else
                        {
                            // Any other select_ claims only that row, and only if it is in state
                            // 2.
                            data.ZissekiData zisseki = list.ElementAt(select_);
                            if (zisseki.state_ == 2)
                            {
                                rewards.AddElement(new int[] { zisseki.pointType_, zisseki.point_ });
                                zisseki.ChangeState(3);
                                list.RemoveElementAt(select_);
                            }
                        }
                        if (rewards.Size() > 0)
                        {
                            // With any reward, scroll resets and ary2_ takes the rewards, so the
                            // next update starts paying them.
                            scrollValue_ = 0;
                            select_ = 0;
                            touchScrollSpeed_ = 0f;
                            touchScrollDecimal_ = 0f;
                            touchDragDistance_ = 0f;
                            touchScroll_ = 0;
                            numElements_ = list.Size();
                            numMaxElements_ = numElements_;
                            ary2_ = (java.util.Vector)rewards;
                        }
                    }
                }
                // A pulse starts the countdown only when none is running, with length
                // seb[60].GetMaxFrame() - 1, and plays TYPE_BUILD_INFO.
                if (canvas_.CheckKeyPulse(1048576) && frame2_ <= 0)
                {
                    frame2_ = apdat_.resCom_.seb[60].GetMaxFrame() - 1;
                    apdat_.PlaySe(TYPE_BUILD_INFO);
                }
            }
            else if (type_ == TYPE_ZISSEKI_GET)
            {
                frame_ = (frame_ + 1) % int.MaxValue;
                apdat_.resCom_.seb[8].Frame();
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // A press before frame TYPE_SOUBI_KAIHATSU_CONFIRM jumps there, and a later
                    // press closes.
                    if (frame_ < TYPE_SOUBI_KAIHATSU_CONFIRM)
                    {
                        frame_ = TYPE_SOUBI_KAIHATSU_CONFIRM;
                    }
                    else
                    {
                        return Pop();
                    }
                }
            }
            else if (type_ == TYPE_NENMATSU_RANKING)
            {
                frame_ = (frame_ + 1) % int.MaxValue;
                if (page_ == 0)
                {
                    // On page 0, sound TYPE_CONTEST_LIST plays at each sRankingStartFrame[i] minus
                    // TYPE_RESIDENT_LIST.
                    for (int i = 0; i < data.RankingData.sRankingStartFrame.Length; i++)
                    {
                        if (frame_ == data.RankingData.sRankingStartFrame[i] - TYPE_RESIDENT_LIST)
                        {
                            apdat_.PlaySe(TYPE_CONTEST_LIST);
                        }
                    }
                }
                if (page_ == 1)
                {
                    frame2_ = (frame2_ + 1) % int.MaxValue;
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (page_ == 0)
                    {
                        // A press turns to page 1 only after frame_ passes the last
                        // sRankingEffectFrame by 35; frame2_ then starts at 5.
                        if (frame_ > data.RankingData.sRankingEffectFrame[data.RankingData.sRankingEffectFrame.Length - 1] + 35)
                        {
                            page_++;
                            frame2_ = 5;
                        }
                    }
                    else if (page_ == 1 && frame2_ > 20)
                    {
                        // On page 1 with frame2_ past 20, Pop runs first, then the TYPE_INFO_MENU
                        // event. Each ranking in ary1_ then pays GetBonusValue for its rank
                        // sRanking[i] as money, and takes that rank into best_ when it is smaller.
                        // The total is summed as a long and cast to int for the town history line.
                        Pop();
                        apdat_.ExecEvent(TYPE_INFO_MENU, null, null);
                        long totalBonus = 0L;
                        for (int i = 0; i < ary1_.Size(); i++)
                        {
                            data.RankingData ranking = (data.RankingData)ary1_.ElementAt(i);
                            apdat_.AddMoney(ranking.GetBonusValue(data.RankingData.sRanking[i]), 2);
                            totalBonus += ranking.GetBonusValue(data.RankingData.sRanking[i]);
                            if (data.RankingData.sRanking[i] < ranking.best_)
                            {
                                ranking.best_ = data.RankingData.sRanking[i];
                            }
                        }
                        game.Map town = apdat_.scene_.GetTownMap();
                        town.AddMapHistory(LT("賞金獲得!"), null, -1, (int)totalBonus);
                    }
                }
            }
            else if (type_ == TYPE_CONTEST_LIST)
            {
                if (!apdat_.CheckAlreadyEvent(50))
                {
                    apdat_.ExecEvent(50, null, null);
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // The confirm form shares ary1_, select_ and the chosen ContestData, so it can
                    // page through the same contests.
                    SubForm sub = new SubForm(TYPE_CONTEST_CONFIRM);
                    sub.ary1_ = ary1_;
                    sub.select_ = select_;
                    sub.contestData_ = (data.ContestData)ary1_.ElementAt(select_);
                    return Push(sub);
                }
            }
            else if (type_ == TYPE_CONTEST_CONFIRM)
            {
                if (dialog_ != null)
                {
                    // On return from the 67 child, select_ is set back to the position of its
                    // contestData_ in ary1_. A result_ other than -1 means the entry was made, and
                    // the stack is cleared.
                    select_ = ary1_.IndexOf(dialog_.contestData_);
                    if (dialog_.result_ != -1)
                    {
                        apdat_.RemoveAllSubForms();
                        return true;
                    }
                    dialog_ = null;
                }
                int pageMax = 2;
                // page_ toggles between two pages, while the paging keys move select_ over ary1_
                // and update contestData_ with it.
                if (canvas_.CheckKeyPulse(131072))
                {
                    page_ = (page_ - 1 + pageMax) % pageMax;
                }
                else if (canvas_.CheckKeyPulse(524288))
                {
                    page_ = (page_ + 1 + pageMax) % pageMax;
                }
                else if (canvas_.CheckKeyRepeat(65536))
                {
                    select_ = (select_ - 1 + ary1_.Size()) % ary1_.Size();
                    contestData_ = (data.ContestData)ary1_.ElementAt(select_);
                }
                else if (canvas_.CheckKeyRepeat(262144))
                {
                    select_ = (select_ + 1 + ary1_.Size()) % ary1_.Size();
                    contestData_ = (data.ContestData)ary1_.ElementAt(select_);
                }
                else if (canvas_.CheckKeyPulse(1048576))
                {
                    // While apdat_.contest_ exists, a pulse only closes the form.
                    if (apdat_.contest_ != null)
                    {
                        return Pop();
                    }
                    if (select_ == 100)
                    {
                        data.ContestData contestData = contestData_;
                        // A contest whose range_ is not -1 hands over to
                        // frmGame_.ContestSelectMode. A false return means nothing qualifies, and
                        // the message shows GetShinsaName.
                        if (contestData.range_ != -1)
                        {
                            bool find = apdat_.frmGame_.ContestSelectMode(contestData.id_);
                            if (!find)
                            {
                                if (contestData.IsHatake())
                                {
                                    string message1 = bririlin.unity.util.StringUtil.Replace(LT("成長している\n<co=25,85,255>『<0>』</co>\nがありません。"), contestData.GetShinsaName());
                                    return Push(MakeDialog(message1));
                                }
                                string message2 = bririlin.unity.util.StringUtil.Replace(LT("<co=25,85,255>『<0>』</co>\nがありません。"), contestData.GetShinsaName());
                                return Push(MakeDialog(message2));
                            }
                            apdat_.RemoveAllSubForms();
                            return true;
                        }
                        // A contest with range_ -1 needs at least one judged param (GetShinsaParam
                        // above 0) with a positive total. Hatake contests check params 0 to 8 of
                        // the hatake totals; other contests check 0 to 3 of the building totals.
                        bool isFind = false;
                        if (contestData.IsHatake())
                        {
                            for (int i = 0; i < 9; i++)
                            {
                                if (contestData.GetShinsaParam(i) > 0 && apdat_.GetTotalHatakeParam(i) > 0)
                                {
                                    isFind = true;
                                    break;
                                }
                            }
                            if (!isFind)
                            {
                                return Push(MakeDialog(LT("育ちきった畑や動物がありません。")));
                            }
                        }
                        else
                        {
                            for (int i = 0; i < 4; i++)
                            {
                                if (contestData.GetShinsaParam(i) > 0 && apdat_.GetTotalBuildingParam(i) > 0)
                                {
                                    isFind = true;
                                    break;
                                }
                            }
                            if (!isFind)
                            {
                                return Push(MakeDialog(LT("施設がありません。")));
                            }
                        }
                        // Entry goes through the 67 confirm form, kept in dialog_.
                        dialog_ = new SubForm(67);
                        dialog_.contestData_ = contestData;
                        return Push(dialog_);
                    }
                    if (select_ == 101)
                    {
                        return Pop();
                    }
                }
            }
            else if (type_ == 67)
            {
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // select_ 100 enters, and result_ 0 tells the parent to clear the stack. A
                    // ranged contest is placed at value0_, value1_, and a range -1 contest at the
                    // entrance nearest the first resident's home. Any other select_ closes without
                    // entering.
                    if (select_ == 100)
                    {
                        result_ = 0;
                        // 展示会への応募
                        game.Map town = apdat_.scene_.GetTownMap();
                        if (contestData_.range_ != -1)
                        {
                            apdat_.contest_ = new game.Contest(contestData_, value0_, value1_);
                        }
                        else
                        {
                            game.Human human = apdat_.GetFirstResident();
                            game.Building iriguchi = town.GetNearIriguchi(human.home_.xi_, human.home_.yi_);
                            apdat_.contest_ = new game.Contest(contestData_, iriguchi.xi_, iriguchi.yi_);
                        }
                        contestData_.new_ = false;
                        apdat_.RemoveAllSubForms();
                        // The first entry starts event 52 and later entries run talkScript2_;
                        // talkScript1_ runs in both cases.
                        if (!apdat_.CheckAlreadyEvent(52))
                        {
                            apdat_.ExecEvent(52, null, null);
                        }
                        else
                        {
                            apdat_.ExecuteScript(contestData_.talkScript2_, false, null, null, 0);
                        }
                        apdat_.ExecuteScript(contestData_.talkScript1_, false, null, null, 0);
                        return true;
                    }
                    return Pop();
                }
            }
            else if (type_ == 86)
            {
                if (canvas_.CheckKeyPulse(1048576))
                {
                    return Pop();
                }
            }
            else if (type_ == TYPE_CONTEST_RESULT)
            {
                if (dialog_ != null)
                {
                    // The result screen closes when the 86 child comes back. The best values are
                    // measured around the contest position and passed to SetBest. The record or
                    // loss script then runs and apdat_.contest_ is cleared.
                    game.Map town = apdat_.scene_.GetTownMap();
                    data.ContestData contestData = apdat_.contest_.data_;
                    int xi = apdat_.contest_.xi_;
                    int yi = apdat_.contest_.yi_;
                    int range = contestData.range_;
                    int point = apdat_.contest_.point_;
                    int bestSyuruiNum = -1;
                    int bestNum = -1;
                    int bestB = -1;
                    int bestG = -1;
                    int bestS = -1;
                    int bestV = -1;
                    // 範囲が未設定の場合は、位置は制限せず在庫をすべて参照する
                    if (contestData.IsHatake())
                    {
                        // 農場に対する展示会の場合
                        if (range == -1)
                        {
                            // range -1 measures the whole town from (0, 0) with radius 99.
                            // Otherwise range_ is a width turned into a radius as (range_ - 1) /
                            // 2, so 5 gives 2 and 4 gives 1.
                            xi = 0;
                            yi = 0;
                            range = 99;
                        }
                        else
                        {
                            range = (contestData.range_ - 1) / 2;
                        }
                        bestB = apdat_.GetAroundHatakeParam(0, town, xi, yi, range, contestData);
                        bestG = apdat_.GetAroundHatakeParam(1, town, xi, yi, range, contestData);
                        bestS = apdat_.GetAroundHatakeParam(2, town, xi, yi, range, contestData);
                        bestV = apdat_.GetAroundHatakeParam(3, town, xi, yi, range, contestData);
                        bestSyuruiNum = apdat_.GetAroundHatakeSyuruiNum(town, xi, yi, range, contestData);
                        bestNum = apdat_.GetAroundHatakeNum(town, xi, yi, range, contestData);
                    }
                    else
                    {
                        // 施設に対する展示会の場合
                        if (range == -1)
                        {
                            xi = 0;
                            yi = 0;
                            range = 99;
                        }
                        else
                        {
                            range = (contestData.range_ - 1) / 2;
                        }
                        // Building contests leave bestB and bestG at -1.
                        bestS = apdat_.GetAroundBuildingParam(2, town, xi, yi, range);
                        bestV = apdat_.GetAroundBuildingParam(3, town, xi, yi, range);
                        bestSyuruiNum = apdat_.GetAroundBuildingSyuruiNum(town, xi, yi, range);
                        bestNum = apdat_.GetAroundBuildingNum(town, xi, yi, range);
                    }
                    apdat_.contest_.data_.SetBest(point, bestSyuruiNum, bestNum, bestB, bestG, bestS, bestV);
                    // value2_ 0 is the record path. execScript_ gets a tab-joined message: the
                    // shinsa name, bonus text and value for hatake contests, or the bonus text and
                    // value otherwise. ExecBonus then applies and the state becomes 2. Any other
                    // value2_ runs haibokuScript_.
                    if (value2_ == 0)
                    {
                        // 新記録の時
                        string message = "";
                        if (apdat_.contest_.data_.IsHatake())
                        {
                            // 農場に対する展示会の場合
                            message = apdat_.contest_.data_.GetShinsaName() + "\t" + apdat_.contest_.data_.GetBonusParamText() + "\t" + apdat_.contest_.data_.bonusValue_;
                        }
                        else
                        {
                            // 施設に対する展示会の場合
                            message = apdat_.contest_.data_.GetBonusParamText() + "\t" + apdat_.contest_.data_.bonusValue_;
                        }
                        apdat_.ExecuteScript(apdat_.contest_.data_.execScript_, false, message, null, 0);
                        apdat_.contest_.data_.ExecBonus();
                        apdat_.contest_.data_.ChangeState(2);
                    }
                    else
                    {
                        apdat_.ExecuteScript(apdat_.contest_.data_.haibokuScript_, false, null, null, 0);
                    }
                    apdat_.contest_ = null;
                    return Pop();
                }
                frame_ = (frame_ + 1) % int.MaxValue;
                if (frame2_ > 0)
                {
                    apdat_.resCom_.seb[8].Frame();
                    frame2_ = (frame2_ + 1) % int.MaxValue;
                }
                // list2_ is re-rolled on each update as 100 + Random(899), over list1_'s length.
                for (int i = 0; i < list1_.Length; i++)
                {
                    list2_[i] = 100 + main.AppData.Random(899);
                }
                if (textLay_ != null)
                {
                    textLay_.Frame();
                }
                // Step 0 waits 10 updates. Steps 1, 2 and 5 show texts ary2_[0], [1] and [2], and
                // set frame2_ to 1 once the text has ended, which starts seb[8]. Step 3 runs 130
                // updates, and step 4 waits the event's seb[2] length plus 30.
                if (step_ == 0)
                {
                    if (frame_ >= 10)
                    {
                        step_ = 1;
                        frame_ = 0;
                        frame2_ = 0;
                        textLay_ = (bririlin.unity.ui.TextLayout)ary2_.ElementAt(0);
                    }
                }
                else if (step_ == 1)
                {
                    // 展示会の開催
                    if (textLay_.IsEnd() && frame2_ == 0)
                    {
                        frame2_ = 1;
                    }
                }
                else if (step_ == 2)
                {
                    // 結果発表
                    if (textLay_.IsEnd() && frame2_ == 0)
                    {
                        frame2_ = 1;
                    }
                }
                else if (step_ == 3)
                {
                    // アニメーション
                    if (frame_ >= 130)
                    {
                        step_ = 4;
                        frame_ = 0;
                        frame2_ = 0;
                        // value2_ 0 picks jingle TYPE_SOUBI_HENKOU; any other value picks
                        // TYPE_SOUBI_KAIHATSU.
                        if (value2_ == 0)
                        {
                            // 新記録
                            jingle_ = TYPE_SOUBI_HENKOU;
                        }
                        else
                        {
                            // 通常記録
                            jingle_ = TYPE_SOUBI_KAIHATSU;
                        }
                    }
                }
                else if (step_ == 4)
                {
                    if (frame_ > resEvents_[eventIds_[0]].seb[2].GetMaxFrame() + 30)
                    {
                        step_ = 5;
                        frame_ = 0;
                        frame2_ = 0;
                        textLay_ = (bririlin.unity.ui.TextLayout)ary2_.ElementAt(2);
                    }
                }
                else if (step_ == 5 && textLay_.IsEnd() && frame2_ == 0)
                {
                    // 応援コメント
                    frame2_ = 1;
                }
                // A press flushes a text that is still running or moves to the next step. In step
                // 5 a finished text opens the 86 child with value2_ and the contest data, and its
                // return triggers the block at the top.
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (step_ == 1)
                    {
                        // 展示会の開催
                        if (textLay_.IsEnd())
                        {
                            step_ = 2;
                            frame_ = 0;
                            frame2_ = 0;
                            textLay_ = (bririlin.unity.ui.TextLayout)ary2_.ElementAt(1);
                        }
                        else
                        {
                            textLay_.Flush();
                        }
                    }
                    else if (step_ == 2)
                    {
                        // 結果発表
                        if (textLay_.IsEnd())
                        {
                            step_ = 3;
                            frame_ = 0;
                            frame2_ = 0;
                            textLay_ = null;
                        }
                        else
                        {
                            textLay_.Flush();
                        }
                    }
                    else if (step_ == 5)
                    {
                        // 応援コメント
                        if (textLay_.IsEnd())
                        {
                            dialog_ = new SubForm(86);
                            dialog_.contestData_ = apdat_.contest_.data_;
                            dialog_.value2_ = value2_;
                            return Push(dialog_);
                        }
                        textLay_.Flush();
                    }
                }
            }
            else if (type_ == 61)
            {
                if (apdat_.IsPushSoftLabel(3))
                {
                    // Closing clears new_ on every SyouhinData in ary1_.
                    for (int i = 0; i < ary1_.Size(); i++)
                    {
                        data.SyouhinData syouhinData = (data.SyouhinData)ary1_.ElementAt(i);
                        syouhinData.new_ = false;
                    }
                    return Pop();
                }
            }
            else if (type_ == TYPE_HANBAI_SHISETSU_LIST)
            {
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // The product list form gets the chosen ChipModel.
                    SubForm sub = new SubForm(61);
                    sub.chipModel_ = (data.ChipModel)ary1_.ElementAt(select_);
                    return Push(sub);
                }
                if (apdat_.IsPushSoftLabel(3))
                {
                    // Closing clears new_ for every syouhinData_ with state_ 1.
                    for (int i = 0; i < apdat_.syouhinData_.Length; i++)
                    {
                        if (apdat_.syouhinData_[i] == null)
                        {
                            continue;
                        }
                        if (apdat_.syouhinData_[i].state_ != 1)
                        {
                            continue;
                        }
                        if (!apdat_.syouhinData_[i].new_)
                        {
                            continue;
                        }
                        apdat_.syouhinData_[i].new_ = false;
                    }
                    return Pop();
                }
            }
            else if (type_ == 70)
            {
                frame_ = (frame_ + 1) % int.MaxValue;
                // Page 0 is the usual 80-update banner, whose close press turns to page 1; on page
                // 1 the press closes at once.
                if (page_ == 0)
                {
                    if (frame_ >= 80)
                    {
                        apdat_.resCom_.seb[8].Frame();
                        if (apdat_.IsPushSoftLabel(3, 1048576))
                        {
                            page_++;
                        }
                    }
                    else if (canvas_.CheckKeyPulse(1048576))
                    {
                        frame_ = 80;
                    }
                }
                else if (apdat_.IsPushSoftLabel(3, 1048576))
                {
                    return Pop();
                }
            }
            else if (type_ == TYPE_ITEM_KOUKA_KODOMO)
            {
                frame_ = (frame_ + 1) % int.MaxValue;
                if (frame_ >= 80)
                {
                    apdat_.resCom_.seb[8].Frame();
                    if (apdat_.IsPushSoftLabel(3, 1048576))
                    {
                        // The first close starts event 157 and copies save_.ints[0] into
                        // save_.ints[TYPE_INFO_MENU].
                        if (!apdat_.CheckAlreadyEvent(157))
                        {
                            apdat_.ExecEvent(157, null, null);
                            apdat_.save_.ints[TYPE_INFO_MENU] = apdat_.save_.ints[0];
                        }
                        return Pop();
                    }
                }
                else if (canvas_.CheckKeyPulse(1048576))
                {
                    frame_ = 80;
                }
            }
            else if (type_ == TYPE_CORNER_LIST_SEASON)
            {
                if (!apdat_.CheckAlreadyEvent(138))
                {
                    apdat_.ExecEvent(138, null, null);
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    SubForm sub = new SubForm(TYPE_CORNER_LIST);
                    // The corner list gets select_ as value0_, which it later passes to
                    // EventCornerMode.
                    sub.value0_ = select_;
                    return Push(sub);
                }
                if (apdat_.IsPushSoftLabel(3))
                {
                    return Pop();
                }
            }
            else if (type_ == TYPE_CORNER_LIST)
            {
                if (!apdat_.CheckAlreadyEvent(139))
                {
                    apdat_.ExecEvent(139, null, null);
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    data.CornerData corner = apdat_.cornerData_[select_];
                    // cornerData_ is indexed by select_ directly and corner.price_ is compared
                    // with GetMoney. EventCornerMode receives value0_ and the corner id before
                    // RemoveAllSubForms runs.
                    if (apdat_.GetMoney() < corner.price_)
                    {
                        return Push(MakeDialog(LT("お金が足りません。")));
                    }
                    apdat_.frmGame_.EventCornerMode(value0_, corner.id_, null);
                    apdat_.RemoveAllSubForms();
                    return true;
                }
                if (apdat_.IsPushSoftLabel(3))
                {
                    return Pop();
                }
            }
            else if (type_ == 74)
            {
                apdat_.resCom_.seb[8].Frame();
                // frame5_ counts down to the next ambient sound. At exactly 0 it is rearmed to 10
                // + Random(TYPE_SOUBI_KAIHATSU_CONFIRM).
                frame5_--;
                if (frame5_ == 0)
                {
                    frame5_ = 10 + main.AppData.Random(TYPE_SOUBI_KAIHATSU_CONFIRM);
                    game.Map town = apdat_.scene_.GetTownMap();
                    int hatakeNum = town.hatakeList_.Size();
                    bool played = false;
                    // From a random start, (start + i + hatakeNum) % hatakeNum visits each hatake
                    // once; 3 hatake starting from 2 are visited as 2, 0, 1. The first whose data_
                    // has type_ 2 picks a sound by its data id. Other ids use 53, and so does a
                    // town with no qualifying hatake.
                    int start = main.AppData.Random(hatakeNum);
                    for (int i = 0; i < hatakeNum; i++)
                    {
                        int index = (start + i + hatakeNum) % hatakeNum;
                        game.Hatake hatake = town.hatakeList_.ElementAt(index);
                        if (hatake.data_ == null)
                        {
                            continue;
                        }
                        if (hatake.data_.type_ != 2)
                        {
                            continue;
                        }
                        if (hatake.data_.id_ == 63)
                        {
                            played = true;
                            apdat_.PlaySe(TYPE_ZISSEKI_GET);
                            break;
                        }
                        if (hatake.data_.id_ == 64)
                        {
                            played = true;
                            if (main.AppData.Random(2) == 0)
                            {
                                apdat_.PlaySe(TYPE_NEW_SOUBI);
                            }
                            else
                            {
                                apdat_.PlaySe(30);
                            }
                            break;
                        }
                        if (hatake.data_.id_ == TYPE_BUILD_CONFIRM)
                        {
                            played = true;
                            apdat_.PlaySe(61);
                            break;
                        }
                        if (hatake.data_.id_ == TYPE_RESIDENT_MENU)
                        {
                            played = true;
                            apdat_.PlaySe(32);
                            break;
                        }
                        if (hatake.data_.id_ == 66)
                        {
                            played = true;
                            apdat_.PlaySe(35);
                            break;
                        }
                        if (hatake.data_.id_ == 67)
                        {
                            played = true;
                            apdat_.PlaySe(33);
                            break;
                        }
                        played = true;
                        apdat_.PlaySe(53);
                        break;
                    }
                    if (!played)
                    {
                        apdat_.PlaySe(53);
                    }
                }
                if (step_ >= 5)
                {
                    // From step 5, the ary4_ entries [progress, delay] count their delay down,
                    // then progress up, and are removed once progress passes 20.
                    for (int i = ary4_.Size() - 1; i >= 0; i--)
                    {
                        int[] effect = (int[])ary4_.ElementAt(i);
                        if (effect[1] > 0)
                        {
                            effect[1]--;
                        }
                        else
                        {
                            effect[0]++;
                            if (effect[0] > 20)
                            {
                                ary4_.RemoveElementAt(i);
                            }
                        }
                    }
                }
                // frame3_ times each step, and frame4_ is a 20-update countdown set when a text
                // step is left.
                frame_ = (frame_ + 1) % int.MaxValue;
                frame3_ = (frame3_ + 1) % int.MaxValue;
                if (frame4_ > 0)
                {
                    frame4_--;
                }
                // Steps 0, 2, 4 and 6 are 20-update pauses, and steps 1, 3, 5 and 7 show ary2_[0]
                // to [3] in text_. In a text step a press before 20 updates jumps frame3_ to 20,
                // and a press after that moves on.
                if (step_ == 0)
                {
                    if (frame3_ >= 20)
                    {
                        step_ = 1;
                        frame3_ = 0;
                    }
                }
                else if (step_ == 1)
                {
                    text_ = (string)ary2_.ElementAt(0);
                    if (canvas_.CheckKeyPulse(1048576))
                    {
                        if (frame3_ >= 20)
                        {
                            step_ = 2;
                            frame3_ = 0;
                            frame4_ = 20;
                        }
                        else
                        {
                            frame3_ = 20;
                        }
                    }
                }
                else if (step_ == 2)
                {
                    if (frame3_ >= 20)
                    {
                        step_ = 3;
                        frame3_ = 0;
                    }
                }
                else if (step_ == 3)
                {
                    text_ = (string)ary2_.ElementAt(1);
                    if (canvas_.CheckKeyPulse(1048576))
                    {
                        if (frame3_ >= 20)
                        {
                            step_ = 4;
                            frame3_ = 0;
                            frame4_ = 20;
                        }
                        else
                        {
                            frame3_ = 20;
                        }
                    }
                }
                else if (step_ == 4)
                {
                    if (frame3_ >= 20)
                    {
                        step_ = 5;
                        frame3_ = 0;
                    }
                }
                else if (step_ == 5)
                {
                    text_ = (string)ary2_.ElementAt(2);
                    if (canvas_.CheckKeyPulse(1048576))
                    {
                        if (frame3_ >= 20)
                        {
                            step_ = 6;
                            frame3_ = 0;
                            frame4_ = 20;
                        }
                        else
                        {
                            frame3_ = 20;
                        }
                    }
                }
                else if (step_ == 6)
                {
                    if (frame3_ >= 20)
                    {
                        step_ = 7;
                        frame3_ = 0;
                        // Leaving step 6 plays TYPE_BUILD_INFO before the last text.
                        apdat_.PlaySe(TYPE_BUILD_INFO);
                    }
                }
                else if (step_ == 7)
                {
                    text_ = (string)ary2_.ElementAt(3);
                    if (canvas_.CheckKeyPulse(1048576))
                    {
                        if (frame3_ >= 20)
                        {
                            step_ = 8;
                        }
                        else
                        {
                            frame3_ = 20;
                        }
                    }
                }
                else if (step_ == 8 && canvas_.CheckKeyPulse(1048576))
                {
                    // The final press starts event 160 once and adds value1_ satisfaction to
                    // category value0_. It then adds value2_ of the category's sukinamono_ id
                    // through AddZaiko.
                    if (!apdat_.CheckAlreadyEvent(160))
                    {
                        apdat_.ExecEvent(160, null, null);
                    }
                    data.CharaCategoryData category = apdat_.charaCategoryData_[value0_];
                    category.AddSatisfaction(value1_);
                    apdat_.AddZaiko(category.sukinamono_, value2_);
                    return Pop();
                }
            }
            else if (type_ == TYPE_TAIKAI_LIST)
            {
                if (!apdat_.CheckAlreadyEvent(141))
                {
                    apdat_.ExecEvent(141, null, null);
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // The detail form gets page_ = select_ and the shared ary1_.
                    SubForm sub = new SubForm(76);
                    sub.page_ = select_;
                    sub.ary1_ = ary1_;
                    return Push(sub);
                }
                if (apdat_.IsPushSoftLabel(3))
                {
                    for (int i = 0; i < ary1_.Size(); i++)
                    {
                        data.TaikaiData taikai = (data.TaikaiData)ary1_.ElementAt(i);
                        taikai.new_ = false;
                    }
                    return Pop();
                }
            }
            else if (type_ == 76)
            {
                if (dialog_ != null)
                {
                    // dialog_ here is the form returned by the entry event below. When it is set,
                    // the minigame form for the tournament's type_ (0, 1 or any other value) is
                    // pushed, all new_ flags are cleared and RemoveAllSubForms runs, in that
                    // order.
                    data.TaikaiData taikai = (data.TaikaiData)ary1_.ElementAt(page_);
                    if (taikai.type_ == 0)
                    {
                        TaikaiTsunahikiForm form = new TaikaiTsunahikiForm();
                        form.data_ = taikai;
                        Push(form);
                    }
                    else if (taikai.type_ == 1)
                    {
                        TaikaiTamakorogashiForm form = new TaikaiTamakorogashiForm();
                        form.data_ = taikai;
                        Push(form);
                    }
                    else
                    {
                        TaikaiPazzleForm form = new TaikaiPazzleForm();
                        form.data_ = taikai;
                        Push(form);
                    }
                    for (int i = 0; i < ary1_.Size(); i++)
                    {
                        data.TaikaiData listTaikai = (data.TaikaiData)ary1_.ElementAt(i);
                        listTaikai.new_ = false;
                    }
                    apdat_.RemoveAllSubForms();
                }
                // The two paging tests are separate ifs, so if both keys repeat in one update they
                // cancel: (p + 1) % n followed by (p - 1 + n) % n gives p back.
                if (canvas_.CheckKeyRepeat(262144))
                {
                    page_ = (page_ + 1) % ary1_.Size();
                }
                if (canvas_.CheckKeyRepeat(65536))
                {
                    page_ = (page_ - 1 + ary1_.Size()) % ary1_.Size();
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (select_ == 100)
                    {
                        data.TaikaiData taikai = (data.TaikaiData)ary1_.ElementAt(page_);
                        if (taikai.type_ == 0)
                        {
                            // Types 0 and 1 need GetAnimalNum() above 0. Other types need a
                            // non-zero GetTaisyouHatakeParam(0), or else the refusal names the
                            // target built from taisyou_.
                            if (apdat_.GetAnimalNum() == 0)
                            {
                                return Push(MakeDialog(LT("動物がいないので参加できません。")));
                            }
                        }
                        else if (taikai.type_ == 1)
                        {
                            if (apdat_.GetAnimalNum() == 0)
                            {
                                return Push(MakeDialog(LT("動物がいないので参加できません。")));
                            }
                        }
                        else if (taikai.GetTaisyouHatakeParam(0) == 0)
                        {
                            string name = "";
                            if (taikai.taisyou_[0] == 0)
                            {
                                name = data.HatakeData.TYPE_NAME[taikai.taisyou_[1]];
                            }
                            else if (taikai.taisyou_[0] == 3)
                            {
                                name = bririlin.unity.util.StringUtil.Replace(LT("<0>の<1>"), main.AppData.SEASON_TEXT[taikai.taisyou_[1]] + "\t" + data.HatakeData.TYPE_NAME[1]);
                            }
                            else if (taikai.taisyou_[1] == 4)
                            {
                                name = bririlin.unity.util.StringUtil.Replace(LT("<0>の<1>"), main.AppData.SEASON_TEXT[taikai.taisyou_[1]] + "\t" + data.HatakeData.TYPE_NAME[1]);
                            }
                            else if (taikai.taisyou_[2] == 5)
                            {
                                name = bririlin.unity.util.StringUtil.Replace(LT("<0>の<1>"), main.AppData.SEASON_TEXT[taikai.taisyou_[1]] + "\t" + data.HatakeData.TYPE_NAME[2]);
                            }
                            else if (taikai.taisyou_[3] == 6)
                            {
                                name = bririlin.unity.util.StringUtil.Replace(LT("<0>の<1>"), main.AppData.SEASON_TEXT[taikai.taisyou_[1]] + "\t" + data.HatakeData.TYPE_NAME[3]);
                            }
                            string message = bririlin.unity.util.StringUtil.Replace(LT("<0>がないので参加できません。"), name);
                            return Push(MakeDialog(message));
                        }
                        // The form returned by ExecEvent for SOUBI_LIST3_STEP_X, given the first
                        // resident's id, goes into dialog_ and is acted on next update.
                        dialog_ = apdat_.ExecEvent(SOUBI_LIST3_STEP_X, null, new int[] { apdat_.GetFirstResident().id_ });
                    }
                }
                else if (apdat_.IsPushSoftLabel(3))
                {
                    for (int i = 0; i < ary1_.Size(); i++)
                    {
                        data.TaikaiData taikai = (data.TaikaiData)ary1_.ElementAt(i);
                        taikai.new_ = false;
                    }
                    return Pop();
                }
            }
            else if (type_ == TYPE_BOUSHI_SENTAKU)
            {
                if (canvas_.CheckKeyPulse(1048576) && select2_ == 100)
                {
                    // 「決定」
                    data.BoushiData boushi = (data.BoushiData)ary1_.ElementAt(select_);
                    // select2_ 100 with a pulse returns the chosen BoushiData id in result_.
                    result_ = boushi.id_;
                    return Pop();
                }
            }
            else if (type_ == 80)
            {
                if (canvas_.CheckKeyPulse(1048576))
                {
                    data.CharaCategoryData category = (data.CharaCategoryData)ary1_.ElementAt(select_);
                    // Pushes the type 74 sequence for the chosen category, then pops this list and
                    // returns the Pop result.
                    dialog_ = new SubForm(74);
                    dialog_.value0_ = category.id_;
                    Push(dialog_);
                    return Pop();
                }
            }
            else if (type_ == TYPE_HUKUSOU_SENTAKU1)
            {
                if (dialog_ != null)
                {
                    // A returning child passes its result_ up as it is, -1 included, and this form
                    // closes.
                    result_ = dialog_.result_;
                    return Pop();
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    data.CharaCategoryData category = (data.CharaCategoryData)ary1_.ElementAt(select_);
                    dialog_ = new SubForm(TYPE_HUKUSOU_SENTAKU2);
                    dialog_.value0_ = value0_;
                    dialog_.value1_ = category.id_;
                    return Push(dialog_);
                }
            }
            else if (type_ == TYPE_HUKUSOU_SENTAKU2)
            {
                if (canvas_.CheckKeyPulse(1048576) && select2_ == 100)
                {
                    data.Character character = (data.Character)ary1_.ElementAt(select_);
                    // select2_ 100 with a pulse returns the chosen Character id.
                    result_ = character.id_;
                    return Pop();
                }
            }
            else if (type_ == TYPE_BUILD_GROUP_HATAKE_LIST)
            {
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // The stack is cleared, and StartCatch3 moves to the first building of the
                    // chosen hatake. The follow-up is SubForm(35) with its data, or SubForm(32)
                    // when the building has no hatake data.
                    apdat_.RemoveAllSubForms();
                    java.util.Vector list = (java.util.Vector)ary1_.ElementAt(page_);
                    game.Hatake hatake = (game.Hatake)list.ElementAt(select_);
                    game.Building building = hatake.buildings_.FirstElement();
                    SubForm sub = new SubForm(35);
                    sub.mapchip_ = building.GetMapChip();
                    sub.hatakedata_ = building.GetHatakeData();
                    if (building.GetHatakeData() == null)
                    {
                        sub = new SubForm(32);
                        sub.mapchip_ = building.GetMapChip();
                    }
                    apdat_.frmGame_.StartCatch3(building.GetMapChip(), apdat_.save_.ints[4], apdat_.save_.ints[5], sub, null);
                    return true;
                }
                if (apdat_.IsPushSoftLabel(TYPE_AISYOU_LIST))
                {
                    // value0_ toggles between 0 and 1.
                    value0_ = (value0_ + 1) % 2;
                }
            }
            else if (type_ == TYPE_BUILD_GROUP_BUILDING_LIST)
            {
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // Same jump for a single building, with a TYPE_BUILD_INFO form as the
                    // follow-up.
                    apdat_.RemoveAllSubForms();
                    game.Building building = (game.Building)ary1_.ElementAt(select_);
                    SubForm sub = new SubForm(TYPE_BUILD_INFO);
                    sub.chipModel_ = building.GetModel();
                    sub.mapchip_ = building.GetMapChip();
                    apdat_.frmGame_.StartCatch3(building.GetMapChip(), apdat_.save_.ints[4], apdat_.save_.ints[5], sub, null);
                    return true;
                }
                if (apdat_.IsPushSoftLabel(TYPE_AISYOU_LIST))
                {
                    // page_ toggles between 0 and 1.
                    page_ = (page_ + 1) % 2;
                }
            }
            else if (type_ == 85)
            {
                if (canvas_.CheckKeyRepeat(65536))
                {
                    // select_ 1, 3 and 4 decide what paging cycles: value0_ over the characters in
                    // ary1_, value1_ over the BoushiData in ary2_, and value2_ over
                    // apdat_.jobData_. Each one wraps.
                    if (select_ == 1)
                    {
                        value0_ = (value0_ - 1 + ary1_.Size()) % ary1_.Size();
                    }
                    else if (select_ == 3)
                    {
                        value1_ = (value1_ - 1 + ary2_.Size()) % ary2_.Size();
                    }
                    else if (select_ == 4)
                    {
                        value2_ = (value2_ - 1 + apdat_.jobData_.Length) % apdat_.jobData_.Length;
                    }
                }
                else if (canvas_.CheckKeyRepeat(262144))
                {
                    if (select_ == 1)
                    {
                        value0_ = (value0_ + 1 + ary1_.Size()) % ary1_.Size();
                    }
                    else if (select_ == 3)
                    {
                        value1_ = (value1_ + 1 + ary2_.Size()) % ary2_.Size();
                    }
                    else if (select_ == 4)
                    {
                        value2_ = (value2_ + 1 + apdat_.jobData_.Length) % apdat_.jobData_.Length;
                    }
                }
                // human_ is rewritten from the three indices on every update, so it follows the
                // current choice; ary1_, ary2_ and jobData_ must be non-empty.
                data.Character character = (data.Character)ary1_.ElementAt(value0_);
                data.BoushiData boushi = (data.BoushiData)ary2_.ElementAt(value1_);
                data.JobData job = apdat_.jobData_[value2_];
                human_.characterIndex_ = character.id_;
                human_.accessory_ = boushi.id_;
                human_.job_ = job.id_;
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // select2_ 100 ends the form with result_ 0.
                    if (select2_ == 100)
                    {
                        result_ = 0;
                        return Pop();
                    }
                    if (select_ == 0)
                    {
                        // select_ 0 edits text2_ with a limit of 16, and MyFormBase.Jp() chooses
                        // between a literal label and the LT label. The callback runs the same
                        // ban-word, blank and IsEffectiveRegistName checks as type 51 before
                        // writing text2_.
                        text_ = text2_;
                        system.panel.InputPanel panel = new system.panel.InputPanel(MyFormBase.Jp() ? "名前(全角8文字)" : system.BririlinText.LT("名前"), text_, 16, 2, null);
                        panel.SetItemName(MyFormBase.Jp() ? "名前(全角8文字)".Trim() : system.BririlinText.LT("名前").Trim());
                        panel.Show(canvas_, new kfw.panel.MainPanel.OnFinishMethod((string ret) =>
                        {
                            try
                            {
                                if (ret != null && java.lang.StringEx.Length(ret) > 0)
                                {
                                    data.StreamingData streamingData = data.StreamingData.GetInstance();
                                    if (streamingData.CheckIfHaveBanWord(ret))
                                    {
                                        Push("不可使用禁用词，请重试");
                                    }
                                    else
                                    {
                                        text_ = ret;
                                    }
                                }
                                if (java.lang.StringEx.Length(text_.Trim()) == 0)
                                {
                                    Push(MakeDialog(system.BririlinText.LT("空白以外で入力してください")));
                                    return;
                                }
                                if (!system.friend.ui.FriendData.IsEffectiveRegistName(text_))
                                {
                                    Push(MakeDialog(system.BririlinText.LT("利用できない文字があります")));
                                    return;
                                }
                                text2_ = text_;
                            }
                            catch (System.Exception e)
                            {
                                throw e;
                            }
                            finally
                            {
                                int keyIndex1 = configData_[type_][0];
                                int keyIndex2 = configData_[type_][1];
                                SetSoftLabel(main.AppData.softLabels_[keyIndex1], main.AppData.softLabels_[keyIndex2], null, null);
                            }
                        }));
                        return true;
                    }
                    if (select_ == 2)
                    {
                        // select_ 2 edits human_.name_ with a limit of 14, under the same checks.
                        text_ = human_.GetName();
                        system.panel.InputPanel panel = new system.panel.InputPanel(MyFormBase.Jp() ? "名前(全角7文字)" : system.BririlinText.LT("名前"), text_, 14, 2, null);
                        panel.SetItemName(MyFormBase.Jp() ? "名前(全角7文字)".Trim() : system.BririlinText.LT("名前").Trim());
                        panel.Show(canvas_, new kfw.panel.MainPanel.OnFinishMethod((string ret) =>
                        {
                            try
                            {
                                if (ret != null && java.lang.StringEx.Length(ret) > 0)
                                {
                                    data.StreamingData streamingData = data.StreamingData.GetInstance();
                                    if (streamingData.CheckIfHaveBanWord(ret))
                                    {
                                        Push("不可使用禁用词，请重试");
                                    }
                                    else
                                    {
                                        text_ = ret;
                                    }
                                }
                                if (java.lang.StringEx.Length(text_.Trim()) == 0)
                                {
                                    Push(MakeDialog(system.BririlinText.LT("空白以外で入力してください")));
                                    return;
                                }
                                if (!system.friend.ui.FriendData.IsEffectiveRegistName(text_))
                                {
                                    Push(MakeDialog(system.BririlinText.LT("利用できない文字があります")));
                                    return;
                                }
                                human_.name_ = text_;
                            }
                            catch (System.Exception e)
                            {
                                throw e;
                            }
                            finally
                            {
                                int keyIndex1 = configData_[type_][0];
                                int keyIndex2 = configData_[type_][1];
                                SetSoftLabel(main.AppData.softLabels_[keyIndex1], main.AppData.softLabels_[keyIndex2], null, null);
                            }
                        }));
                        return true;
                    }
                }
            }
            else if (type_ == TYPE_CLEARPOINT)
            {
                bool update = false;
                bool saveCarryOver = true;
                // Two dialogs return here. dialogId_ 1000 is the overwrite question: result_ 0
                // keeps saveCarryOver, any other value clears it, and update runs with step 4. Any
                // other dialog is the final score prompt. Its result_ 0 replaces this form with
                // SubForm(6) and a ranking form for RANKING_NUMBER_PLAY_POINT; any other value
                // closes.
                if (dialog_ != null)
                {
                    if (dialog_.dialogId_ == 1000)
                    {
                        if (dialog_.result_ != 0)
                        {
                            saveCarryOver = false;
                        }
                        update = true;
                        step_ = 4;
                    }
                    else
                    {
                        if (dialog_.result_ == 0)
                        {
                            Pop();
                            Push(new SubForm(6));
                            return Push(CreateLobi(1, lobi.MyLobi.RANKING_NUMBER_PLAY_POINT));
                        }
                        return Pop();
                    }
                    dialog_ = null;
                }
                apdat_.resCom_.seb[8].Frame();
                frame_ = (frame_ + 1) % int.MaxValue;
                // Step 0 waits 10 updates and step 1 lasts 240. Step 2 plays sound 20 at frame 60
                // and at frame 100 moves to step 4, or to step 3 when sysSave_.bins[4] already
                // holds data.
                if (step_ == 0 && frame_ >= 10)
                {
                    step_ = 1;
                    frame_ = 0;
                }
                if (step_ == 1 && frame_ >= 240)
                {
                    step_ = 2;
                    frame_ = 0;
                }
                if (step_ == 2)
                {
                    if (frame_ == 60)
                    {
                        // SE
                        apdat_.PlaySe(20);
                    }
                    if (frame_ >= 100)
                    {
                        step_ = 4;
                        frame_ = 0;
                        bririlin.unity.util.Property sysSave = apdat_.sysSave_;
                        if (sysSave.bins[4].Length > 0)
                        {
                            step_ = 3;
                        }
                    }
                }
                if (step_ >= 1)
                {
                    // ポイントを再計算
                    value0_ = 0;
                    // value0_ is rebuilt on each update as the sum of qlist1_[i][2] over the rows
                    // that have appeared. In step 1, row i is delayed by i * 80 updates and counts
                    // once GetAnimationFrame(f, 10, 7) is positive; from step 2 every row counts.
                    // At frame_ 100 in step 1, row 2 has f = -60 and does not count.
                    for (int i = 0; i < qlist1_.Length; i++)
                    {
                        int f = frame_;
                        if (step_ == 0)
                        {
                            continue;
                        }
                        if (step_ == 1)
                        {
                            f -= i * 80;
                        }
                        int fc = GetAnimationFrame(f, 10, 7);
                        if (step_ >= 2)
                        {
                            fc = int.MaxValue;
                        }
                        if (fc <= 0)
                        {
                            continue;
                        }
                        value0_ += qlist1_[i][2];
                    }
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // A pulse in step 4 saves directly. In step 3 it first asks about overwriting
                    // and tags that dialog with dialogId_ 1000.
                    if (step_ == 4)
                    {
                        update = true;
                    }
                    else if (step_ == 3)
                    {
                        dialog_ = MakeDialog(LT("すでに引継ぎデータがあります。\n引継ぎデータを現在のゲーム内容で更新しますか？"), BUTTONSTR_HAI_IIE);
                        dialog_.dialogId_ = 1000;
                        return Push(dialog_);
                    }
                }
                if (update)
                {
                    int score = value0_;
                    // The high score rises only when this score is larger, and save_.strs[0] is
                    // copied to sysSave_.strs[0] along with it.
                    if (apdat_.GetHighScore() < score)
                    {
                        apdat_.SetHighScore(score);
                        apdat_.sysSave_.strs[0] = apdat_.save_.strs[0];
                    }
                    if (saveCarryOver)
                    {
                        bririlin.unity.util.Property sysSave = apdat_.sysSave_;
                        // Carry-over data goes into sysSave_: the name to strs[11], money to
                        // lngs[4], and binary tables to bins 4 (items), 2 (building counts), 3
                        // (categories), 6 (characters), 7 (combinations), 0 (hatake), 5
                        // (equipment), 1 (residents), 8 (contests) and 9 (tournaments).
                        apdat_.sysSave_.strs[11] = apdat_.save_.strs[0];
                        apdat_.sysSave_.lngs[4] = apdat_.GetMoney();
                        java.io.ByteArrayOutputStream stream = new java.io.ByteArrayOutputStream();
                        for (int i = 0; i < apdat_.itemData_.Length; i++)
                        {
                            if (apdat_.itemData_[i] == null)
                            {
                                continue;
                            }
                            // Each table writes records for non-null entries only, each led by the
                            // array index as a short, with no record count in front. The resident
                            // table is the only one that starts with a count.
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)i);
                            int stock = apdat_.itemData_[i].GetStock();
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)stock);
                        }
                        sysSave.bins[4] = stream.ToByteArray();
                        stream.Close();
                        stream = new java.io.ByteArrayOutputStream();
                        for (int i = 0; i < apdat_.chipModels_.Length; i++)
                        {
                            if (apdat_.chipModels_[i] == null)
                            {
                                continue;
                            }
                            int buildingNum = apdat_.GetBuildingNum(i);
                            // A building count is written as 0 for type_ 16 models other than
                            // TYPE_BUILD_GROUP_HATAKE_LIST, and for models whose refId_ names
                            // another model.
                            if (apdat_.chipModels_[i].type_ == 16 && i != TYPE_BUILD_GROUP_HATAKE_LIST)
                            {
                                buildingNum = 0;
                            }
                            if (apdat_.chipModels_[i].refId_ != -1 && apdat_.chipModels_[i].refId_ != i)
                            {
                                buildingNum = 0;
                            }
                            // Building records are keyed by the model's id_ rather than by the
                            // array index.
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)apdat_.chipModels_[i].id_);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)buildingNum);
                        }
                        sysSave.bins[2] = stream.ToByteArray();
                        stream.Close();
                        stream = new java.io.ByteArrayOutputStream();
                        for (int i = 0; i < apdat_.charaCategoryData_.Length; i++)
                        {
                            if (apdat_.charaCategoryData_[i] == null)
                            {
                                continue;
                            }
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)i);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)apdat_.charaCategoryData_[i].level_);
                            bririlin.unity.util.StreamUtil.WriteInt(stream, apdat_.charaCategoryData_[i].exp_);
                            bririlin.unity.util.StreamUtil.WriteInt(stream, apdat_.charaCategoryData_[i].customer_param0_);
                            bririlin.unity.util.StreamUtil.WriteInt(stream, apdat_.charaCategoryData_[i].customer_param1_);
                            bririlin.unity.util.StreamUtil.WriteInt(stream, apdat_.charaCategoryData_[i].customer_param2_);
                            bririlin.unity.util.StreamUtil.WriteInt(stream, apdat_.charaCategoryData_[i].customer_param3_);
                            bririlin.unity.util.StreamUtil.WriteInt(stream, apdat_.charaCategoryData_[i].customer_param4_);
                        }
                        sysSave.bins[3] = stream.ToByteArray();
                        stream.Close();
                        stream = new java.io.ByteArrayOutputStream();
                        for (int i = 0; i < apdat_.characters_.Length; i++)
                        {
                            if (apdat_.characters_[i] == null)
                            {
                                continue;
                            }
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)i);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)apdat_.characters_[i].state_);
                        }
                        sysSave.bins[6] = stream.ToByteArray();
                        stream.Close();
                        stream = new java.io.ByteArrayOutputStream();
                        for (int i = 0; i < apdat_.combinationData_.Length; i++)
                        {
                            if (apdat_.combinationData_[i] == null)
                            {
                                continue;
                            }
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)i);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)apdat_.combinationData_[i].state_);
                        }
                        sysSave.bins[7] = stream.ToByteArray();
                        stream.Close();
                        stream = new java.io.ByteArrayOutputStream();
                        for (int i = 0; i < apdat_.hatakeData_.Length; i++)
                        {
                            if (apdat_.hatakeData_[i] == null)
                            {
                                continue;
                            }
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)i);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)apdat_.hatakeData_[i].level_);
                            bririlin.unity.util.StreamUtil.WriteInt(stream, apdat_.hatakeData_[i].exp_);
                            // Hatake records end with the character's childNum_, or -1 when
                            // GetCharacter returns null.
                            data.Character character = apdat_.hatakeData_[i].GetCharacter();
                            if (character == null)
                            {
                                bririlin.unity.util.StreamUtil.WriteShort(stream, (short)(-1));
                            }
                            else
                            {
                                bririlin.unity.util.StreamUtil.WriteShort(stream, (short)character.childNum_);
                            }
                        }
                        sysSave.bins[0] = stream.ToByteArray();
                        stream.Close();
                        stream = new java.io.ByteArrayOutputStream();
                        for (int i = 0; i < apdat_.equipData_.Length; i++)
                        {
                            if (apdat_.equipData_[i] == null)
                            {
                                continue;
                            }
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)i);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)apdat_.equipData_[i].state_);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)apdat_.equipData_[i].level_);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)apdat_.equipData_[i].num_);
                        }
                        sysSave.bins[5] = stream.ToByteArray();
                        stream.Close();
                        stream = new java.io.ByteArrayOutputStream();
                        java.util.Vector<game.Human> residents = apdat_.GetResidentList();
                        // The resident table starts with the count. Each resident then writes
                        // characterIndex_, the name through WriteString, accessory, job, rank,
                        // eight params and salary.
                        bririlin.unity.util.StreamUtil.WriteShort(stream, (short)residents.Size());
                        for (int i = 0; i < residents.Size(); i++)
                        {
                            game.Human human = residents.ElementAt(i);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)human.characterIndex_);
                            bririlin.unity.util.StreamUtil.WriteString(stream, human.name_);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)human.accessory_);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)human.job_);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)human.jobRank_);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)human.param0_);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)human.param1_);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)human.param2_);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)human.param3_);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)human.paramSub0_);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)human.paramSub1_);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)human.paramSub2_);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)human.paramSub3_);
                            bririlin.unity.util.StreamUtil.WriteInt(stream, human.salary_);
                            // Equipment is written as a byte count of slots, then for each slot -1
                            // when empty or 1 followed by Equip.Serialize.
                            bririlin.unity.util.StreamUtil.WriteByte(stream, (sbyte)human.equip_.Length);
                            for (int j = 0; j < human.equip_.Length; j++)
                            {
                                if (human.equip_[j] == null)
                                {
                                    bririlin.unity.util.StreamUtil.WriteInt(stream, -1);
                                }
                                else
                                {
                                    bririlin.unity.util.StreamUtil.WriteInt(stream, 1);
                                    human.equip_[j].Serialize(stream);
                                }
                            }
                        }
                        sysSave.bins[1] = stream.ToByteArray();
                        stream.Close();
                        stream = new java.io.ByteArrayOutputStream();
                        for (int i = 0; i < apdat_.contestData_.Length; i++)
                        {
                            if (apdat_.contestData_[i] == null)
                            {
                                continue;
                            }
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)i);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)apdat_.contestData_[i].state_);
                        }
                        sysSave.bins[8] = stream.ToByteArray();
                        stream.Close();
                        stream = new java.io.ByteArrayOutputStream();
                        for (int i = 0; i < apdat_.taikaiData_.Length; i++)
                        {
                            if (apdat_.taikaiData_[i] == null)
                            {
                                continue;
                            }
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)i);
                            bririlin.unity.util.StreamUtil.WriteShort(stream, (short)apdat_.taikaiData_[i].state_);
                        }
                        sysSave.bins[9] = stream.ToByteArray();
                        stream.Close();
                        // SaveSystem runs after every bin is filled, followed by event 98.
                        apdat_.SaveSystem();
                        apdat_.ExecEvent(98, null, null);
                    }
                    // The score prompt is pushed after saving, with or without carry-over data,
                    // and its answer is handled by the dialog block at the top.
                    string message = LT("ハイスコアを登録しますか？\n<0>pt", apdat_.GetHighScore());
                    dialog_ = MakeDialog(message, BUTTONSTR_HAI_IIE);
                    Push(dialog_);
                    return true;
                }
            }
            else if (type_ == TYPE_HIKITSUGI)
            {
                frame_ = (frame_ + 1) % int.MaxValue;
                // The first update pushes a talk form before any input is read.
                if (frame_ == 1)
                {
                    return Push(MakeTalkForm(0, null, -1));
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (select2_ != 0)
                    {
                        // A non-zero select2_ is a button: result_ is select2_ - 100, so 101 gives
                        // 1.
                        result_ = select2_ - 100;
                        return Pop();
                    }
                    // Rows toggle. Selecting (list2_ from 0 to 1) takes list1_[select_] from
                    // value0_ and is refused when value0_ is smaller; deselecting gives it back.
                    // Example: value0_ 50 and a cost of 30 leave 20, and deselecting restores 50.
                    if (list2_[select_] == 0)
                    {
                        if (value0_ < list1_[select_])
                        {
                            return Push(MakeDialog(LT("クリアポイントが足りません。")));
                        }
                        list2_[select_] = 1;
                        value0_ -= list1_[select_];
                    }
                    else
                    {
                        list2_[select_] = 0;
                        value0_ += list1_[select_];
                    }
                }
            }
            else if (type_ == TYPE_LOBI)
            {
                // Open(value1_, value2_) is called on the singleton, and the form closes in the
                // same update.
                lobi.MyLobi.GetInstance().Open(value1_, value2_);
                return Pop();
            }
            // Shared close for every branch that did not return: soft label 3 pops. Branches with
            // their own close handling have returned before this point. It covers the rest, such
            // as type 60 and the banner types before frame 80.
            if (apdat_.IsPushSoftLabel(3))
            {
                return Pop();
            }
            // Reaching the end means the form stays open for the next update.
            return true;
        }
    }
}
